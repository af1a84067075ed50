/*
 * Turns the object each frame so its forward axis faces the world-space target.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {
	public Vector3 target;
	void Update () {
		transform.rotation = Quaternion.LookRotation (target - transform.position);
	}
}
