/*
 * Five animation steps from NONE to END, numbered 0 to 4 in order.
 */
using UnityEngine;

public enum AnimationState
{
	NONE,
	START,
	PRESSED,
	RELEASED,
	END
}
