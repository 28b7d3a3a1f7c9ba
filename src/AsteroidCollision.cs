/*
 * Sends a Player-tagged object a Collide message carrying this OrbitScript, unless the finale
 * runs.
 */
using UnityEngine;

public class AsteroidCollision : MonoBehaviour {

	public void Collide (Transform other) {
		if(GlobalScript.finale)
			return;
		if (other.gameObject.tag == "Player") {
			other.SendMessage ("Collide", this.GetComponent<OrbitScript> ());
		}
	}
}
