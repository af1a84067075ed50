/*
 * Three colour kinds; NONE, being 0, is what an unset field holds.
 */
using UnityEngine;

public enum ColorType
{
	NONE,
	BACKGROUND,
	COLORA
}
