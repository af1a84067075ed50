/*
 * Reads the left mouse button and the space key and forwards presses and releases to the
 * PlayerBehavior captured in Start. Input is ignored while Playable is false or a combo effect
 * plays, and a mouse press is also ignored when UIManager.CheckButtonHit returns something.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public static PlayerController instance;
	PlayerBehavior playerBehavior;
	/// <summary>
	/// Static; PlayerBehavior also reads it before turning off the low-pass filter.
	/// </summary>
	public static bool Playable = true;

	private void Awake() {
        instance = this;
    }

	/// <summary>
	/// Done in Start because PlayerBehavior.instance is assigned in that class's Awake.
	/// </summary>
	private void Start() {
		playerBehavior = PlayerBehavior.instance;
	}
	
	private void Update () {
		if (Input.GetMouseButtonDown(0) && UIManager.CheckButtonHit() == null) Press();
		if (Input.GetMouseButtonUp(0)) Release();
		if (Input.GetKeyDown(KeyCode.Space)) Press();
		if (Input.GetKeyUp(KeyCode.Space)) Release();
	}

	void Press() {
		if (!LevelDesign.script.comboEffectPlaying && Playable)
		playerBehavior.Press();
	}

	void Release() {
		if (Playable && !LevelDesign.script.comboEffectPlaying)
		playerBehavior.Release();
	}
}
