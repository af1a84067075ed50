/*
 * Spins the object about its z axis at v degrees per scaled second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public float v;

	void Update () {
		transform.Rotate(Vector3.forward * v * Time.deltaTime);
	}
}
