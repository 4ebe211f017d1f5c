// The editor's part: builds the Title and Game scenes as their scene files would, and plays frames with typed keys.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEditor;

public static class Editor
{
    /// <summary>
    /// Both are set each time Game builds the scene, so after a restart they point at the new ship
    /// and menu; Screen reads them only in the Game scene.
    /// </summary>
    static PlayerControllerScript player;
    static GameObject escapeMenu;

    /// <summary>
    /// The loop ends when input runs out or play has stopped; isPlaying is checked before each
    /// read, so lines after the one that stops play stay unread.
    /// </summary>
    public static void Main()
    {
        Open("Title");
        Console.WriteLine(Screen());
        for (string line; EditorApplication.isPlaying && (line = Console.ReadLine()) != null;)
        {
            Play(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// Resets the static timeScale that a pause could have left at 0, then queues the load; the
    /// frame run here still plays the old scene, the swap at its end builds the new one, and its
    /// scripts get Awake and Start only on the next frame.
    /// </summary>
    public static void Open(string scene)
    {
        SceneManager.scenes["Title"] = () => new GameObject("Title").AddComponent<Title>();
        SceneManager.scenes["Game"] = Game;
        Time.timeScale = 1;
        EditorApplication.isPlaying = true;
        SceneManager.LoadScene(scene);
        PlayerLoop.Frame();
    }

    //A line is keys joined by '+' (or '-' for none) and a frame count, or "click" and a button's name
    public static void Play(string line)
    {
        // A key line needs a count as its second word, and each key must be a KeyCode name, else
        // parsing throws.
        string[] words = line.Split(' ');
        if (words[0] == "click")
        {
            // Find sees only objects active in the hierarchy, so a missing or hidden button makes
            // the line do nothing.
            GameObject.Find(words[1])?.GetComponent<Button>()?.onClick.Invoke();
            return;
        }
        // The keys stay held for all the line's frames, but the newly-down set is cleared after
        // the first frame, so "W+A 30" holds both keys for 30 frames and reports them as pressed
        // once.
        Input.Press(words[0] == "-" ? new KeyCode[0] : words[0].Split('+').Select(Enum.Parse<KeyCode>));
        for (int frame = 0; frame < int.Parse(words[1]) && EditorApplication.isPlaying; frame++)
        {
            PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// The trigger check multiplies each radius by the object's scale, so a planet of scale 2 gets
    /// a crash radius of 8 and gravity zones of 16 and 32.
    /// </summary>
    static void Game()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("ScoreText").AddComponent<Text>();
        escapeMenu = new GameObject("EscapeMenuCanvas");
        Child("ExitButton", escapeMenu).AddComponent<Button>();

        GameObject ship = new GameObject("PlayerObject");
        ship.AddComponent<Rigidbody2D>();
        ship.AddComponent<Collider2D>().radius = 1;
        ship.AddComponent<AudioSource>();
        Child("ShipSprite", ship);
        player = ship.AddComponent<PlayerControllerScript>();
        player.thrustSpeed = 500;
        player.rotationSpeed = 180;
        player.CameraMinZoom = 5;
        player.CameraMaxZoom = 20;
        player.thrustAnimation = Child("ThrustAnimation", ship);
        player.thrustAnimation.SetActive(false);
        player.explodeAnimation = Child("ExplodeAnimation", ship);
        player.explodeAnimation.SetActive(false);
        player.explodeSound = new AudioClip { name = "Explosion" };
        player.debugText = new GameObject("DebugText").AddComponent<Text>();

        GameObject planet = new GameObject("Planet");
        // The planet is only a template: while inactive it gets no script calls or triggers and is
        // not listed on screen, while copies made from it are activated.
        planet.SetActive(false);
        planet.AddComponent<PlanetScript>();
        GameObject body = Child("PlanetCollider", planet);
        body.AddComponent<Collider2D>().radius = 4;
        body.AddComponent<PlanetCollider>();
        GameObject inner = Child("InnerGravityCollider", planet);
        inner.AddComponent<Collider2D>().radius = 8;
        inner.AddComponent<PlanetGravityCollider>().gravity = 600;
        GameObject outer = Child("OuterGravityCollider", planet);
        outer.AddComponent<Collider2D>().radius = 16;
        outer.AddComponent<PlanetGravityCollider>().gravity = 300;
        Child("GravWave2", outer).AddComponent<SpriteRenderer>();

        PlanetSpawnScript spawner = new GameObject("PlanetSpawner").AddComponent<PlanetSpawnScript>();
        spawner.NumberOfPlanets = 5;
        spawner.MapSize = 400;
        spawner.PlanetScaleMin = 1;
        spawner.PlanetScaleMax = 3;
        spawner.PlanetPrefab = planet;
    }

    /// <summary>
    /// Parenting makes the child inactive along with its parent and lets Instantiate copy it
    /// together with the parent.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    //What the screen would show
    public static string Screen()
    {
        // Outside the Game scene only the scene name is shown, since player and the menu belong to
        // that scene.
        string screen = "scene: " + SceneManager.GetActiveScene().name;
        if (SceneManager.GetActiveScene().name != "Game")
        {
            return screen;
        }
        AudioSource audio = player.GetComponent<AudioSource>();
        // Lists those of the four objects that are active in the hierarchy, for example
        // "ShipSprite, ThrustAnimation" while thrusting.
        GameObject[] shown = { player.transform.FindChild("ShipSprite").gameObject, player.thrustAnimation, player.explodeAnimation, escapeMenu };
        // The score's line break becomes two spaces to keep each value on one line, and the sound
        // line appears only while the source plays.
        screen += $"\nship: {Show(player.transform.position)} velocity {Show(player.GetComponent<Rigidbody2D>().velocity)}"
            + $"\ncamera size: {Camera.main.orthographicSize:0.0}\nscore: " + GameObject.Find("ScoreText").GetComponent<Text>().text.Replace("\r\n", "  ")
            + "\ndebug: " + player.debugText.text
            + "\nshown: " + string.Join(", ", shown.Where(g => g.activeInHierarchy).Select(g => g.name))
            + (audio.isPlaying ? "\nplaying: " + audio.clip.name : "");
        foreach (PlanetScript planet in GameObject.FindObjectsOfType<PlanetScript>())
        {
            screen += $"\nplanet: {Show(planet.transform.position)} scale {planet.transform.localScale.x:0.00}";
        }
        return screen;
    }

    static string Show(Vector3 v) => $"({v.x:0.0}, {v.y:0.0})";
}
