/*
 * Follows obj's position after each frame and deactivates itself once obj is inactive.
 */
using UnityEngine;

public class CenterOnObject : MonoBehaviour {

	public Transform obj;
	
	void LateUpdate()
	{
		if(!obj.gameObject.activeSelf)
		{
			this.gameObject.SetActive(false);
			return;
		}
		this.transform.position = obj.position;
	}
}
