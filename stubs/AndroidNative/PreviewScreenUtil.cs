// Stand-in for the Android Native plugin's PreviewScreenUtil (the plugin can't be had here): the
// screen-pixel rectangle of an object's renderer bounds seen through Camera.main (the object's
// position, with no size, when it has no renderer).
using UnityEngine;

public static class PreviewScreenUtil {
	public static Rect getObjectBounds(GameObject go) {
		Camera cam = Camera.main;
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer == null) {
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			return new Rect(p.x, p.y, 0f, 0f);
		}
		Bounds b = renderer.bounds;
		float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
		for (int i = 0; i < 8; i++) {
			Vector3 corner = new Vector3((i & 1) == 0 ? b.min.x : b.max.x, (i & 2) == 0 ? b.min.y : b.max.y, (i & 4) == 0 ? b.min.z : b.max.z);
			Vector3 s = cam.WorldToScreenPoint(corner);
			minX = System.Math.Min(minX, s.x); minY = System.Math.Min(minY, s.y);
			maxX = System.Math.Max(maxX, s.x); maxY = System.Math.Max(maxY, s.y);
		}
		return new Rect(minX, minY, maxX - minX, maxY - minY);
	}
}
