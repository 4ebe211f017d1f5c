using UnityEngine;
using UnityEngine.SceneManagement;

//Checks for anykeydown on the title screen
public class Title : MonoBehaviour {

	private void Update () {
        if (Input.anyKeyDown)
        {
            // Any key or mouse button starts play; the "Game" scene must be in the build.
            SceneManager.LoadScene("Game");
        }
    }
}
