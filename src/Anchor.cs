/*
 * An enum of five anchor sides, numbered 0 to 4 in declaration order.
 */
using UnityEngine;

public enum Anchor
{
	Left,
	Right,
	Top,
	Middle,
	Bottom
}
