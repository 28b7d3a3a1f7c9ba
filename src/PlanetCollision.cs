/*
 * Sends StartOrbit with this transform to a Player-tagged object, unless the finale has begun.
 */
using UnityEngine;

public class PlanetCollision : MonoBehaviour
{
    public void Collide(Transform other)
    {
        if (GlobalScript.finale)
            return;

        if (other.gameObject.tag == "Player")
        {
            other.SendMessage("StartOrbit", transform);
        }
    }
}
