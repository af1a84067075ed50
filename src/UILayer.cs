using UnityEngine;

// Dialogue is the layer that SwitchUI(UIType.BadgeGet) opens.
public static class UILayer
{
	public const int Home = 0;
	public const int Dialogue = 0;
}
