/*
 * Each frame turns this object to match target's orientation; target defaults to the PlutoPivot
 * object.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour {
	public Transform target;
	
	void Start() {
		if (target == null) {
			target = GameObject.Find("PlutoPivot").transform;
		}
	}
	
	void Update() {
		this.transform.LookAt(this.transform.position + target.rotation * Vector3.forward, target.rotation * Vector3.up);
	}
}
