/*
 * Each frame reparents this object under GameController.ScrollRoot whenever that root exists and
 * isn't already its parent.
 */
using UnityEngine;



public class ChildToScroll : MonoBehaviour {
	
	void Update () {
		if(GameController.ScrollRoot != null && transform.parent != GameController.ScrollRoot)
		{
			transform.parent = GameController.ScrollRoot;
		}
	}
}
