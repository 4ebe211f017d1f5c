using UnityEngine;
using UnityEngine.SceneManagement;

public class PlanetCollider : MonoBehaviour {


	//Gets collider on planet and registers death
    void OnTriggerEnter2D (Collider2D collider){
		// Whatever enters is treated as the player and must carry PlayerControllerScript.
		PlayerControllerScript playerScript = collider.gameObject.GetComponent<PlayerControllerScript>();
		playerScript.DeadlyExplosion();
	}
}
