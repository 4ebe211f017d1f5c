/*
 * Drives the game through Editor's scene builder and typed key lines, then checks scene changes,
 * planet spawning, steering, zoom, score, gravity, crash and restart, pause, exit and the gravity
 * wave. Game opens the Game scene and runs its first frame. Planet drops an active copy of the
 * planet template at a chosen x, and that distance from the ship at the origin picks which
 * colliders touch: the ship's radius is 1 and the planet's are 4, 8 and 16, so 3 crashes, 7 is in
 * both zones, and 12 and 16 are in only the outer one.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEditor;
using Xunit;

//The engine's state is static, so the jobs are played in one class, one at a time
public class GameTests
{
    static PlanetSpawnScript Spawner() => GameObject.Find("PlanetSpawner").GetComponent<PlanetSpawnScript>();

    /// <summary>
    /// The count is set after the scene is built but before the first frame, which runs Awake and
    /// Start, so a test asking for 12 gets exactly 12 planets; the default 0 leaves only the
    /// planets a test places.
    /// </summary>
    static PlayerControllerScript Game(int planets = 0)
    {
        Editor.Open("Game");
        Spawner().NumberOfPlanets = planets;
        Editor.Play("- 1");
        return GameObject.Find("PlayerObject").GetComponent<PlayerControllerScript>();
    }

    static Transform Planet(float x)
    {
        Transform planet = Object.Instantiate(Spawner().PlanetPrefab).transform;
        planet.position = new Vector3(x, 0, 1);
        return planet;
    }

    static string ScoreText() => GameObject.Find("ScoreText").GetComponent<Text>().text;

    /// <summary>
    /// Takes the score line, which sits above the high score line.
    /// </summary>
    static float Score() => float.Parse(ScoreText().Split("\r\n")[0]);

    [Fact]
    public void AnyKeyOnTitleLoadsGame()
    {
        Editor.Open("Title");
        // Five frames with no key keep the title; one frame with D loads the game at that frame's
        // end.
        Editor.Play("- 5");
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Editor.Play("D 1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlanetsSpawnScaledAroundPlayerOnePerCell()
    {
        Game(12);
        Transform[] planets = GameObject.FindObjectsOfType<PlanetScript>().Select(p => p.transform).ToArray();
        Assert.Equal(12, planets.Length);
        Assert.All(planets, p => Assert.True(Mathf.Abs(p.position.x) <= 200 && Mathf.Abs(p.position.y) <= 200 && p.localScale.x >= 1 && p.localScale.x <= 3));
        // Each planet must fall in its own 100 by 100 cell, counted by rounding x and y up.
        Assert.Equal(12, planets.Select(p => (Mathf.Ceil(p.position.x / 100), Mathf.Ceil(p.position.y / 100))).Distinct().Count());
    }

    [Fact]
    public void KeysThrustAndTurnTheShip()
    {
        PlayerControllerScript player = Game();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Editor.Play("W 30");
        Assert.True(player.thrustAnimation.activeInHierarchy);
        Assert.True(body.velocity.y > 0);
        Editor.Play("DownArrow 60");
        Assert.False(player.thrustAnimation.activeInHierarchy);
        Assert.True(body.velocity.y < 0);
        Editor.Play("A 30");
        // At 180 degrees a second, 30 frames of 1/60 s turn 90 degrees, so up is (-1, 0); 60
        // frames the other way end at -90 degrees, giving (1, 0).
        Assert.Equal(-1, player.transform.up.x, 3);
        Editor.Play("RightArrow 60");
        Assert.Equal(1, player.transform.up.x, 3);
    }

    [Fact]
    public void CameraFollowsSpeedWithinZoomLimits()
    {
        PlayerControllerScript player = Game();
        Editor.Play("W 20");
        // The camera size follows the speed, held between the two zoom limits.
        Assert.Equal(player.CameraMinZoom, Camera.main.orthographicSize);
        Editor.Play("W 60");
        Assert.Equal(player.GetComponent<Rigidbody2D>().velocity.magnitude, Camera.main.orthographicSize);
        Editor.Play("W 100");
        Assert.Equal(player.CameraMaxZoom, Camera.main.orthographicSize);
    }

    [Fact]
    public void ScoreGrowsWithSpeedAndHighScoreKeepsTheBest()
    {
        // HighScore is static and outlives scenes; 1000 stays unbeaten, then 1 is beaten by the
        // next frame's score.
        PlayerData.HighScore = 1000;
        Game();
        Editor.Play("W 60");
        Assert.True(Score() > 0);
        Assert.Equal(Score() + "\r\nHigh: 1000", ScoreText());
        PlayerData.HighScore = 1;
        Editor.Play("- 1");
        Assert.Equal(Score() + "\r\nHigh: " + Score(), ScoreText());
    }

    [Fact]
    public void PlanetBonusMultipliesSidewaysSpeedScore()
    {
        PlayerControllerScript player = Game();
        player.GetComponent<Rigidbody2D>().velocity = new Vector3(100, 0, 0);
        Editor.Play("- 1");
        float outside = Score();
        // At 16 the ship, radius 1, reaches only the outer zone of radius 16, since 1 plus 8 falls
        // short.
        Planet(16);
        Editor.Play("- 1");
        //The planet's pull adds a little speed
        Assert.Equal(player.PlanetBonus * outside, Score() - outside, 2f);
    }

    [Fact]
    public void GravityZonesPullTheShipAndAddPlanetBonus()
    {
        PlayerControllerScript player = Game();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Planet(7);
        Editor.Play("- 1");
        Assert.Equal(201, player.PlanetBonus);
        //Both zones pull, (600 + 300) * Time.deltaTime, for one frame
        Assert.Equal(900 / 60f / 60, body.velocity.x, 2);
        body.velocity = new Vector3(-100, 0, 0);
        // At -100 for 15 frames the ship moves 25 units left, about 32 from the planet, past both
        // zones, so the bonus falls back to 1.
        Editor.Play("- 15");
        Assert.Equal(1, player.PlanetBonus);
    }

    [Fact]
    public void DebugTextShowsWhileInGravity()
    {
        PlayerControllerScript player = Game();
        // At 12 only the outer zone touches; five frames at -100 move the ship about 8 units left,
        // past its reach of 17.
        Planet(12);
        Editor.Play("- 1");
        Assert.Equal("In planet's gravity!", player.debugText.text);
        player.GetComponent<Rigidbody2D>().velocity = new Vector3(-100, 0, 0);
        Editor.Play("- 5");
        Assert.Equal("", player.debugText.text);
    }

    [Fact]
    public void CrashExplodesThenRestartsGame()
    {
        PlayerControllerScript player = Game();
        Camera camera = Camera.main;
        AudioSource audio = player.GetComponent<AudioSource>();
        player.GetComponent<Rigidbody2D>().velocity = new Vector3(30, 0, 0);
        // 3 is inside the ship's radius 1 plus the planet's 4, so the first frame crashes; the
        // explosion ends within 20 frames and the restart, a new PlayerObject, comes within 30
        // more.
        Planet(3);
        Editor.Play("- 1");
        Assert.False(player.transform.FindChild("ShipSprite").gameObject.activeInHierarchy);
        Assert.True(player.explodeAnimation.activeInHierarchy);
        Assert.True(audio.isPlaying && audio.clip == player.explodeSound);
        Editor.Play("- 20");
        Assert.False(player.explodeAnimation.activeInHierarchy);
        Assert.Equal(player.CameraMaxZoom, camera.orthographicSize);
        Assert.Same(player.gameObject, GameObject.Find("PlayerObject"));
        Editor.Play("- 30");
        Assert.NotSame(player.gameObject, GameObject.Find("PlayerObject"));
        Assert.Equal(player.CameraMinZoom, camera.orthographicSize);
        Assert.True(PlayerData.HighScore > 0);
        Assert.Equal("0\r\nHigh: " + PlayerData.HighScore, ScoreText());
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        PlayerControllerScript player = Game();
        Editor.Play("Escape 1");
        // A timeScale of 0 makes deltaTime 0, and W shows no thrust while paused.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("EscapeMenuCanvas"));
        Editor.Play("W 10");
        Assert.False(player.thrustAnimation.activeInHierarchy);
        Editor.Play("Escape 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("EscapeMenuCanvas"));
    }

    [Fact]
    public void ExitButtonInPauseMenuEndsPlay()
    {
        // Play ends on the fourth line, the click after Escape shows the menu, so the last W 1
        // stays unread; the first click does not end play.
        System.Console.SetIn(new StringReader("W 1\nclick ExitButton\nEscape 1\nclick ExitButton\nW 1\n"));
        Editor.Main();
        Assert.False(EditorApplication.isPlaying);
        Assert.Equal("W 1", System.Console.In.ReadLine());
    }

    [Fact]
    public void GravityWaveShrinksAsItFadesInThenRestarts()
    {
        Game();
        Transform wave = Planet(100).FindChild("OuterGravityCollider").FindChild("GravWave2");
        SpriteRenderer ring = wave.GetComponent<SpriteRenderer>();
        Editor.Play("- 2");
        //MoveTowards takes 0.05 along the diagonal from 3 to 0.5: 0.05 / sqrt(3) a side
        Assert.Equal(3 - 0.05f / 1.7320508f, wave.localScale.x, 5);
        Assert.Equal(3 - wave.localScale.x, ring.color.a, 5);
        // After 70 more frames the wave has restarted at scale 3 with alpha 0.
        Editor.Play("- 70");
        Assert.Equal(3, wave.localScale.x);
        Assert.Equal(0, ring.color.a);
    }
}
