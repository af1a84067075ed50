using UnityEngine;

// Compared both with UIManager.currentState and with UIManager.currentLayer.
public static class LevelState
{
	public const int title = 0;
	public const int option = 1;
}
