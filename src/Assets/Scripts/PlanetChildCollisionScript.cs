/*
 * Sits on a planet's child trigger objects and reacts to whatever stays inside them, choosing the
 * behaviour from the name of the GameObject that holds this collider. A "PlanetCollider" child
 * calls the player's DeadlyExplosion on every frame of overlap. Either gravity child pulls the
 * overlapping body toward that child's position.
 */
using UnityEngine;

public class PlanetChildCollisionScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    //Gets stuff inside planet's gravity and warp zones
    private void OnTriggerStay2D(Collider2D collision)
    {
        GameObject collidingGO = collision.gameObject;
        GameObject triggerGO = GetComponent<Collider2D>().gameObject;
        string triggerType = triggerGO.name;
        switch (triggerType)
        {
            case "PlanetCollider":
                PlayerControllerScript playerScript = collidingGO.GetComponent<PlayerControllerScript>();
                Debug.Log("death!");
                playerScript.DeadlyExplosion();
                break;
            case "InnerGravityCollider":
                ApplyGravityToParent(collidingGO, triggerGO);
                break;
            case "OuterGravityCollider":
                ApplyGravityToParent(collidingGO, triggerGO);
                break;
            default:
                break;
        }
    }

    private void ApplyGravityToParent(GameObject playerShip, GameObject planetTarget)
    {
        Vector3 posDif = planetTarget.transform.position - playerShip.transform.position;
        float dist = posDif.magnitude;
        // Dividing by the distance gives a unit direction, so the pull is a fixed 100 times
        // deltaTime at any range; a ship 4 units left of the centre gets (1,0,0).
        Vector3 normal = posDif / dist;
        playerShip.GetComponent<Rigidbody2D>().AddForce(normal * 100 * Time.deltaTime); ;
    }
}
