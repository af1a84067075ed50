/*
 * Holds a single integer constant, Normal, equal to zero.
 */
using UnityEngine;

public static class UIState
{
	public const int Normal = 0;
}
