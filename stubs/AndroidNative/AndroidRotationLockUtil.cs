// Stand-in for the Android Native plugin's AndroidRotationLockUtil (the plugin can't be had here):
// the device's auto-rotation setting, taken as off.
public static class AndroidRotationLockUtil {
	public static bool AllowAutorotation() { return false; }
}
