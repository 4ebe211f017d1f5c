using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerControllerScript : MonoBehaviour
{
    public float thrustSpeed;
    public float rotationSpeed;
    public float CameraMinZoom;
    public float CameraMaxZoom;
    public float PlanetBonus;
    public GameObject thrustAnimation;
    public GameObject explodeAnimation;
    public AudioClip explodeSound;

    //Menus
    private GameObject escapeMenu;
    private GameObject exitButton;

    private bool isDead;
    private bool isPaused;
    private float playerScore;
    public Text debugText;
    void Start()
    {
        isDead = false;
        playerScore = 0;
        explodeSound.LoadAudioData();
        // Passing null only clears the debug text; the handler ignores its argument.
        OnTriggerExit2D(null);
    }

    private void Awake()
    {
        //Establish pause menu objects and set them to hidden
        escapeMenu = GameObject.Find("EscapeMenuCanvas");
        exitButton = GameObject.Find("ExitButton");
        // GameObject.Find only returns active objects, so the menu must start active in the scene
        // and is hidden only after it has been found.
        exitButton.GetComponent<Button>().onClick.AddListener(GlobalScript.ExitGame);
        escapeMenu.SetActive(false);
    }

    //Collider2D that displays text when player is inside a planet's gravity
    private void OnTriggerStay2D(Collider2D collider) {
        debugText.text = "In planet's gravity!";
	}

    private void OnTriggerExit2D(Collider2D collider)
    {
        debugText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        //If the player isn't dead, get the rigidbody2d component
        if (!isDead)
        {
            Rigidbody2D playerRigidBody = GetComponent<Rigidbody2D>();

            //Check for escape menu
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape is read before the pause check so it can also unpause; Update keeps
                // running while timeScale is 0.
                TogglePause();
            }

            //If the game isn't paused, start control checking
            if (!isPaused)
            {
                //Check for thrust, and if forward is pressed activate thruster animation
                if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
                {
                    thrustAnimation.SetActive(true);
                    playerRigidBody.AddForce(transform.up * thrustSpeed * Time.deltaTime);
                }
                else
                {
                    thrustAnimation.SetActive(false);
                }

                //Check for reverse thrust
                if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
                {
                    playerRigidBody.AddForce(transform.up * -thrustSpeed * Time.deltaTime);
                }

                //Check for right and left rotation
                if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
                {
                    // A wins when A and D are both held.
                    transform.Rotate(transform.forward * rotationSpeed * Time.deltaTime);
                }
                else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
                {
                    transform.Rotate(transform.forward * -rotationSpeed * Time.deltaTime);
                }

                //Camera scales based on player velocity
                float camSize = GetComponent<Rigidbody2D>().velocity.magnitude;
                // Speed becomes the orthographic size, clamped to the zoom range: speed 12 with a
                // range of 5 to 10 gives 10.
                if (camSize < CameraMinZoom)
                {
                    camSize = CameraMinZoom;
                }
                else if (camSize > CameraMaxZoom)
                {
                    camSize = CameraMaxZoom;
                }

                // Score and zoom update only while alive and unpaused.
                TallyScore();
                Camera.main.orthographicSize = camSize;
            }
        }


        //If the player is dead check
        if (isDead)
        {
            //Set camera back to normal and load scene
            Camera.main.orthographicSize = CameraMinZoom;
            // While isDead is set, every frame asks for the reload. PlayerData is static, so the
            // high score survives it.
            SceneManager.LoadScene("Game");
        }
    }

    //Starts the player's death sequence
    public void DeadlyExplosion()
    {
        // Controls keep working until the coroutine sets isDead, 0.8 seconds later.
        StartCoroutine(OnPlayerDeath());
    }

    //Tally the player score
    private void TallyScore()
    {
        //Just a check to make sure PlanetBonus got initialized to 1
        if (PlanetBonus < 1)
        {
            // A bonus below 1 is raised to 1. From 1, entering a gravity zone gives 101 and
            // leaving returns it to 1.
            PlanetBonus = 1;
        }

        //Adds a per-frame score based on the ship's velocity, boosted by the planet bonus
        playerScore += ((
            Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) +
            Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y))
            * PlanetBonus) / 10;

        //Round the score to the nearest int
        playerScore = Mathf.Round(playerScore);

        //Check for high score and register
        if (playerScore > PlayerData.HighScore)
        {
            // The score is rounded every frame, so a frame adding less than 0.5 adds nothing: a
            // speed sum of 4 at bonus 1 gives 0.4.
            PlayerData.HighScore = (int)playerScore;
        }

        //Attach score info to the score UI text
        GameObject.Find("ScoreText").GetComponent<Text>().text = playerScore.ToString() + "\r\nHigh: " + PlayerData.HighScore.ToString();
    }

    //The death animation the player does
    IEnumerator OnPlayerDeath()
    {
        //Untoggle the ShipSprite so ship effectively disappears, and toggle on the explosion animation/sound
        GameObject.Find("ShipSprite").SetActive(false);
        // Once inactive, ShipSprite can no longer be found by GameObject.Find.
        explodeAnimation.SetActive(true);
        GetComponent<AudioSource>().clip = explodeSound;
        GetComponent<AudioSource>().Play();

        //Wait then untoggle the explostion animation
        yield return new WaitForSeconds(0.3f);
        explodeAnimation.SetActive(false);

        //Wait then reload the scene and reset the camera
        yield return new WaitForSeconds(0.5f);
        // The waits use scaled time, so pausing during death delays the reload.
        isDead = true;
    }

    //Toggles pause function
    public void TogglePause()
    {
        //If the game is running, stop the game and show the escape menu
        if (Time.timeScale == 1)
        {
            // Only a timeScale of exactly 1 counts as running; any other value is treated as
            // paused and gets set back to 1.
            Time.timeScale = 0;
            escapeMenu.SetActive(true);
            isPaused = true;
        }
        else
        {
            //If the game is paused, unpause and hide the escape menu
            Time.timeScale = 1;
            escapeMenu.SetActive(false);
            isPaused = false;
        }
    }
}
