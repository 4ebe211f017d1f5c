using UnityEngine;

//Gets the gravity collider on planet
public class PlanetGravityCollider : MonoBehaviour
{
    public float gravity;

    //Gives the player a score boost when they are inside planet's gravity
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Enter and exit must stay paired, adding and removing 100 each, so the bonus returns to
        // its earlier value after leaving.
        collision.GetComponent<PlayerControllerScript>().PlanetBonus += 100;
    }

    //Removes the score bonus when exiting planet's gravity
    private void OnTriggerExit2D(Collider2D collision)
    {
        collision.GetComponent<PlayerControllerScript>().PlanetBonus -= 100;
    }

    //Applies gravity to player when they are in this zone
    void OnTriggerStay2D(Collider2D collider)
    {
        ApplyGravity(collider.gameObject);
    }

    //Gravity calculator
    void ApplyGravity(GameObject playerShip)
    {
        // The pull has the same strength anywhere inside the zone; only its direction, toward the
        // planet's centre, changes.
        Vector3 posDif = transform.position - playerShip.transform.position;
        float dist = posDif.magnitude;
        Vector3 normal = posDif / dist;
        playerShip.GetComponent<Rigidbody2D>().AddForce(normal * gravity * Time.deltaTime);
    }
}
