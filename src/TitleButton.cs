/*
 * Makes a sprite act as a title-screen button for looping, options, ranking and song stepping.
 * Update hit-tests the mouse against the object's own 2D collider, only while UIManager is on the
 * title state and layer, runs the release action and sets a visual state: 2 while held, otherwise
 * the idle state. ButtonColor fades the sprite toward the colour for that state, and Initialized
 * chooses the Loop button's idle state and sprite from Music.player.isLoop.
 */
using UnityEngine;

public class TitleButton : MonoBehaviour {

	private Collider2D coll;
	private SpriteRenderer spriteRenderer;
	/// <summary>
	/// 0 is dim theme colour, 1 full theme colour and 2 white while pressed.
	/// </summary>
	private int buttonState = 0;
	private int _buttonIdleState = 0;
	private Vector3 _initPosition;
	public TitleButtonType buttonType;
	public AudioClip buttonSFX;

	public Sprite isLoop;
	public Sprite isNotLoop;

	private void Awake() {
		coll = GetComponent<Collider2D>();
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	private void Start() {
		Initialized();
	}

	private void Update() {
		Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 vector = new Vector2(mouse.x, mouse.y);

		// The button reacts only when its collider is the one OverlapPoint reports at the mouse
		// point.
		if (coll == Physics2D.OverlapPoint(vector) && UIManager.currentState == LevelState.title && UIManager.currentLayer == LevelState.title) {
			if (Input.GetMouseButtonUp(0)) {
				ButtonReleased();
			}
			if (Input.GetMouseButton(0)) {
				buttonState = 2;
			} else {
				buttonState = _buttonIdleState;
			}
		} else {
			buttonState = _buttonIdleState;
		}
		if (buttonType == TitleButtonType.Option) {
			// x = 2 * screenRatioAdjust - (2 - start x), so an adjust of 1 keeps the start x and
			// 1.2 moves it 0.4 to the right.
			transform.position = new Vector3((2f) * AssetHolder.screenRatioAdjust - (2 - _initPosition.x), _initPosition.y, _initPosition.z);
			transform.Rotate(Vector3.forward * -60f * Time.deltaTime);
		}
		ButtonColor();
	}

	private void ButtonColor() {
		switch (buttonState) {
			case 0:
				Color ci = ColorChanger.script.colorA;
				ci = new Color(ci.r, ci.g, ci.b, 0.5f);
				// Fades 10% of the way per 60 fps frame and keeps that speed at other frame rates.
				Color c = Color.Lerp(spriteRenderer.color, ci, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60f));
				spriteRenderer.color = c;
				break;
			case 1:
				ci = ColorChanger.script.colorA;
				ci = new Color(ci.r, ci.g, ci.b, 1);
				c = Color.Lerp(spriteRenderer.color, ci, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60f));
				spriteRenderer.color = c;
				break;
			case 2:
				ci = Color.white;
				ci = new Color(ci.r, ci.g, ci.b, 1);
				c = Color.Lerp(spriteRenderer.color, ci, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60f));
				spriteRenderer.color = c;
				break;
			default:
				break;
		}
	}

	private void Initialized() {

		switch (buttonType) {
			case TitleButtonType.Loop:
				if (Music.player.isLoop) {
					// With looping on the button idles dimmer in state 0; with it off it idles at
					// full colour in state 1.
					_buttonIdleState = 0;
					spriteRenderer.sprite = isLoop;
				} else {
					_buttonIdleState = 1;
					spriteRenderer.sprite = isNotLoop;
				}
				break;
			case TitleButtonType.Option:
				break;
			case TitleButtonType.Rank:
				break;
			default:
				break;
		}

		// Recorded after setup; it anchors the Options button's placement every frame.
		_initPosition = transform.position;
	}

	private void ButtonReleased() {
		if (TouchController.script != null) {
			TouchController.script.isTouchingAnyWhere = true;
		}

		switch (buttonType) {
			case TitleButtonType.Loop:
				Music.player.isLoop = !Music.player.isLoop;
				if (Music.player.isLoop) {
					_buttonIdleState = 0;
					spriteRenderer.sprite = isLoop;
				} else {
					_buttonIdleState = 1;
					spriteRenderer.sprite = isNotLoop;
				}
				Sfx.player.PlaySFX(buttonSFX);
				break;
			case TitleButtonType.Option:
				UIManager.SwitchUI(LevelState.option);
				break;
			case TitleButtonType.Rank:
				break;
			case TitleButtonType.PreviousSong:
				// Song buttons call SwitchSong after changing que, the same pair the swipe in
				// SongSwitcher uses.
				Music.player.PreviousSong();
				SongSwitcher.instance.SwitchSong();
				break;
			case TitleButtonType.NextSong:
				Music.player.NextSong();
				SongSwitcher.instance.SwitchSong();
				break;
			default:
				break;
		}
	}


}
