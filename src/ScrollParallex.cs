/*
 * Moves the object vertically against the height of the transform tagged Scroll, scaled by
 * parallex and offset 12 units up; the wrapped mode repeats every 16 units.
 */
using UnityEngine;

public class ScrollParallex : MonoBehaviour {
	
	public float parallex = 1.0f;
	public bool isWraped;
	Vector3 startPos;
	Transform scroll;

	void Start () {
		scroll = GameObject.FindGameObjectWithTag("Scroll").transform;
		startPos = transform.position;
	}
	
	void Update () {
        float posY = 0;
        if (isWraped) {
            // C#'s % keeps the dividend's sign: startPos.y 2, scroll y 20 and parallex 1 give
            // (2-20)%16 = -2, so the object sits at 10.
            posY = (startPos.y - Mathf.Abs(scroll.transform.position.y * parallex)) % 16.0f + 12.0f;
        } else {
            posY = startPos.y - Mathf.Abs(scroll.transform.position.y * parallex) + 12f;
        }
        transform.position = new Vector3(transform.position.x, posY, transform.position.z);
	}
}
