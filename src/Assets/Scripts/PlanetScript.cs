/*
 * Each frame shrinks the "GravWave2" sprite under the planet's "OuterGravityCollider" child while
 * fading it in, then snaps it back to large and transparent, giving a repeating inward pulse.
 */
using UnityEngine;

public class PlanetScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        animateGravityRing();
    }

    private void Awake()
    {
    }

    void animateGravityRing()
    {
        GameObject gravRing = gameObject.transform.FindChild("OuterGravityCollider").gameObject.transform.FindChild("GravWave2").gameObject;
        SpriteRenderer rend = gravRing.GetComponent<SpriteRenderer>();
        if (gravRing.transform.localScale.x <= 1)
        {
            gravRing.transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
            rend.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        }
        else
        {
            // Stepping 0.05 per frame, the scale runs from 3 down to 1 in about 40 frames. Alpha
            // is 3 minus the x scale, so it rises from 0 at 3 to 1.5 at 1.5.
            gravRing.transform.localScale = Vector3.MoveTowards(gravRing.transform.localScale, new Vector3(0.5f, 0.5f, 0.5f), 0.05f);
            Vector3 colorOpacity = new Vector3(3.0f, 3.0f, 3.0f) - gravRing.transform.localScale;
            rend.color = new Vector4(1.0f, 1.0f, 1.0f, colorOpacity.x);
        }
    }
}
