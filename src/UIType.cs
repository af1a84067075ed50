using UnityEngine;

// The slot of each UITypeTag in UIManager.types, so the values run densely from 0.
public enum UIType
{
	Title,
	Play,
	Credits,
	BadgeGet,
	NONE_UI
}
