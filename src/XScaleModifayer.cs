/*
 * Rescales the object so that its bounds width becomes XMaxSize percent of the screen width, on
 * wake and then every physics step unless calulateStartOnly is set.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {
	
	//Use this flag to restrict object to scale down only and not to rescale it when the screen is smaller then reference resolution	
	public bool scaleDownOnly = false;

	//do caltulations only once or in the update function
	public bool calulateStartOnly = false;

	public float XMaxSize = 10f;

	void Awake(){
		 
		Calculate();
	}

	void FixedUpdate(){

		if(!calulateStartOnly){
			Calculate();
		}
	}

	/// <summary>
	/// Calculate X The max size based on percentage of display width
	/// </summary>
	public void Calculate(){
		 
		Rect size = PreviewScreenUtil.getObjectBounds(gameObject);
		float nesessarySize = Screen.width / 100f * XMaxSize;

		if(size.width < nesessarySize && scaleDownOnly){
			return;
		}

		// The current scale is multiplied by the ratio, so repeated calls keep the width at the
		// target. With Screen.width 1920 and XMaxSize 10 the target is 192; a width of 96 gives a
		// scale factor of 2.
		float scale = nesessarySize / size.width;

		transform.localScale = transform.localScale * scale;
	}
}
