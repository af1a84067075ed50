/*
 * Holds the UI state in static fields: Init indexes every UITypeTag by its state value once.
 * SwitchUI stores a new state and layer, then flushes every tag so only the matching group and
 * layer stay active. Each frame, Update hit-tests the first touch against 2D colliders on the UI
 * layer. It forwards the begin, hold and end phases to the touched button if that button's layer
 * is the current one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using SmartLocalization;

//버튼은 버튼 밑에 타입이 존재하고, 상황에 따라서 타입을 돌려가면 상황에 맞는 적절한 버튼 세팅.
public class UIManager : MonoBehaviour
{
	public static UIType currentState;
	public static UITypeTag[] types;
	static Camera uiCamera;
	public static LayerMask layerMask;
	public static UIManager instance;
	public static bool isPressing;
	public static int currentLayer = 0;
	public static bool isInitialized;
    public ParticleSystem fadeToFull;
    public ParticleSystem fadeToAlpha;

	//UIsetting을 current state를 대입해서 한다. 
	public void Init()
	{	
		if(!isInitialized)
		{
			instance = this;
			layerMask = LayerMask.GetMask("UI");
			UITypeTag[] utt = GetComponentsInChildren<UITypeTag>();
			types = new UITypeTag[utt.Length];
			foreach (UITypeTag ut in utt)
			{
				// The enum value is the array slot, so each UIType needs exactly one tag and a
				// value below the tag count. A duplicate overwrites the earlier tag.
				types[(int)ut.state] = ut;
				ut.Init();
			}
			uiCamera = GetComponent<Camera>();
			gameObject.SetActive(true);
			DontDestroyOnLoad (gameObject);
		}
	}
	
	public static void SwitchUI(UIType type, int layerID = 0)
	{
		// Only this overload waits for AssetHolder. The layer-only one always flushes.
		if (AssetHolder.isInitialized)
		{
			currentState = type;
			currentLayer = layerID;
			UIStateFlush ();
		}
	}

	public static void SwitchUI(int layerID)
	{
		currentLayer = layerID;
		UIStateFlush ();
	}

	static void UIStateFlush()
	{
		foreach (UITypeTag ut in types) {
			ut.Flush(currentState, currentLayer);
		}
	}

	public static void AddButton(UIButton button, UIType type, int layer)
	{
		// layer here is an index into the children order of layer tags, not the UILayerTag.layer
		// value.
		types[(int)type].layers[layer].buttons.Add(button);
		button.transform.parent = types[(int)type].layers[layer].transform;
		button.initScale = button.transform.localScale;
		button.initPosition = button.transform.localPosition;
	}

	void Update () {
		bool touchBegan = false;
		bool touchEnded = false;
		isPressing = false;
		UIButton pressedButton = null;
		
		if (Input.touchCount > 0) {
			touchBegan = Input.GetTouch (0).phase == TouchPhase.Began;
			touchEnded = Input.GetTouch (0).phase == TouchPhase.Ended;
			isPressing = Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (0).phase == TouchPhase.Stationary;
			pressedButton = CheckButtonHit ();
		}



		if (touchBegan && pressedButton != null && currentLayer == pressedButton.layer) {
			pressedButton.SetPressed ();
		}
		//detect touch pressed

		if (isPressing && pressedButton != null && currentLayer == pressedButton.layer) {
			pressedButton.Pressing ();
		}
		// The release goes to whatever button is under the finger when it lifts, which can differ
		// from the pressed one.
		if (touchEnded && pressedButton != null && currentLayer == pressedButton.layer) {
			pressedButton.SetReleased ();
		}
	}

	//raycast 작업은 게임씬과 비슷하다. 근데 사실 UI 카메라를 ray로 쏘는 것 자체가 이상하다
	public static UIButton CheckButtonHit()
	{
		Vector2 touchPosScreen = Input.GetTouch (0).position;
		UIButton uiButton = null;
		
		Vector3 pos = uiCamera.ScreenToWorldPoint(touchPosScreen);
		Collider2D collider = Physics2D.OverlapPoint(new Vector2(pos.x, pos.y), layerMask);
		// Leaves the result null when nothing on the UI layer is hit or the hit object has no
		// UIButton.
		if (collider != null) {
			uiButton = collider.gameObject.GetComponent<UIButton>();
		}
		
		return uiButton;
	}
}
