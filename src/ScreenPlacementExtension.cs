/*
 * Extension methods that move a GameObject or Transform to one of nine screen anchors, offset by a
 * pixel margin, keeping the object's current depth from the camera. Every overload passes its
 * arguments to DoScreenPlacement, filling in Camera.main when no camera is given and a zero margin
 * when no offset is given. That method builds a screen-space point, converts it to world space
 * with the chosen camera and writes it to the transform's position.
 */
using UnityEngine;

public static class ScreenPlacementExtension
	{
	public static void ScreenPlacement(this GameObject target, ScreenPosition position){
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera){
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge){
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}

	
	public static void ScreenPlacement(this Transform target, ScreenPosition position){
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera){
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge){
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
	
	
	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
		Vector3 targetPosition = Vector3.zero;
		// The object's z minus the camera's z, used as the distance that ScreenToWorldPoint
		// expects in the point's z. For a camera facing along +z this keeps the object at its
		// present depth: a camera at z -10 and a target at z 0 give 10.
		float fromCamera =
			-renderingCamera.transform.position.z + target.position.z;

		// The margin pushes inward: x is added on left and middle anchors and subtracted on right
		// ones, and y is subtracted on upper and middle anchors and added on lower ones. On a
		// 1920x1080 screen, UpperRight with margin (20,30) gives screen point (1900,1050).
		switch(position){
		case ScreenPosition.UpperLeft:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3(0 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, fromCamera));
			break;
		case ScreenPosition.UpperMiddle:
			// Screen.width/2 is integer division, so a width of 1081 gives 540.
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, fromCamera));
			break;
		case ScreenPosition.UpperRight:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, fromCamera));
			break;
			
		case ScreenPosition.Left:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3(0 + pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, fromCamera));
			break;
		case ScreenPosition.Middle:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, fromCamera));
			break;
		case ScreenPosition.Right:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, fromCamera));
			break;
			
		case ScreenPosition.LowerLeft:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, fromCamera));
			break;
		case ScreenPosition.LowerMiddle:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, pixelsFromEdge.y, fromCamera));
			break;
		case ScreenPosition.LowerRight:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, fromCamera));
			break;
		}

		// A position that matches no case leaves targetPosition at zero, so the object goes to the
		// world origin.
		target.position = targetPosition;
	}
}
