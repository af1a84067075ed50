/*
 * Drives one touchable button: Init places it at its edge-adjusted start position and starts a
 * coroutine that runs an elastic pop-in, then keeps snapping the button back into place every
 * frame while it stays pressible. UIManager delivers presses and releases through SetPressed and
 * SetReleased, which switch the animation state, play a random clip and call the overridable
 * handlers. Every state change stops the previous easing coroutine and starts a new one. Each
 * easing loop quits as soon as the current state differs from the one it was started for.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//Button가 눌리는 모양, 어플리케이션이 실행되면 각 버튼이 가지고 있는 이니셜 포지션과 이니셜 스케일을 토대로 등장함. 
//Delay = 등장 전 딜레이, isIgnoreScreen = 이니셜 포지션에 화면비에 따라 버튼 x좌표 조정(좌우측 화면 끝에 잘 달라붙어있게) 하느냐, anchor = x좌표가 0일 때
public class UIButton : MonoBehaviour {

	public bool isIgnoreScreen; //2017.03.02 솔리타르 때 추가된 변수
	public bool isAutoCorrectPosition = true; //EasingFuction 작동 종료 상태에서 자동으로 버튼 위치 보정 해줄 것인가
	public Anchor anchor = Anchor.Middle; //이니셜포지션의 x값이 양수일 때, 좌측 우측 꼭대기 중앙 밑바닥
	public Vector3 initScale;//이 값은 현재 val_000 ~ val_999까지 의미가 없음, 대신에 Easing Function 위해서 여전히 유효
	public Vector3 initPosition; //catch unity scene edit's value
	[SerializeField] private Vector3 _initPosition; //initPosition's value 화면비에 대해 on runtime edit해서 만들어진 실제로 사용될 initPosition
	public bool isPressible = true; //버튼이 눌릴 수 있는가
	public int layer = 1000;
	public AudioClip[] pressedSfx;
	public AudioClip[] releasedSfx;
	public float delay; //버튼 등장 딜레이는 여기서 다룬다.
	private Coroutine animationCoroutine; 


	private AnimationState currentAnimationState = AnimationState.NONE;

	//initPosition.x 를 screen ratio adjust 해줄 것인가? 버튼 초기화
	public void Init () {
		// Stops the previous state loop and easing, so a re-Init, as on every layer Flush,
		// restarts the pop-in from zero scale.
		StopAllCoroutines();
		animationCoroutine = null;
		StartCoroutine(ButtonState());
		//transform.position.x를 화면비에 따라서 on runtime edit 하는 조건문
		if(isIgnoreScreen)
		{
			_initPosition = initPosition;
		}
		else if(initPosition.x > 0)
		{	
			// Keeps the gap to the right edge: with x 2 and screenRatioAdjust 1.2 the result is
			// 3.0 - 0.5 = 2.5.
			_initPosition = new Vector3(2.5f * AssetHolder.screenRatioAdjust - (2.5f - initPosition.x), initPosition.y, initPosition.z);
		}
		else
		{
			// Mirror of the right-edge case. x 0 also lands here, so with adjust 1.2 it moves to
			// -0.5.
			_initPosition = new Vector3(-2.5f * AssetHolder.screenRatioAdjust - (-2.5f - initPosition.x), initPosition.y, initPosition.z);
		}
		transform.localPosition = _initPosition;
		OnInit();
	}

	public virtual void OnInit()
	{

	}

	//button script의 caching 작업
	public void GetInitInfo()
	{
		// Captures the scene values that Init and the easing later restore.
		initScale = transform.localScale;
		initPosition = transform.localPosition;
	}
		
	//button에 매달려 있는 pressed function
	public void SetPressed()
	{
		OnPressed();
	}

	public void SetReleased()
	{
		if(TouchController.script != null)
			TouchController.script.isTouchingAnyWhere = true;
		OnReleased();
	}

	//scene이 끝날때까지, isPressible이 true 값을 가진 채로 유지되고 있다. 
	private IEnumerator ButtonState()
	{
		SetAnimationState(AnimationState.START);
		yield return StartCoroutine(CheckIsPressible());
		SetAnimationState(AnimationState.END);
	}
	//isPressible은 true인 채로 지속되지 않고, auto correct 값이 true 일 때, EasingFunction이 돌아가고 있지 않은 상태에서 버튼의 위치는 initPosition에 매 프레임마다 골인된다.
	private IEnumerator CheckIsPressible()
	{
		while(isPressible)
		{
			// Overwrites any position set by other code every frame until isPressible turns false,
			// after which ButtonState enters END.
			if(isAutoCorrectPosition)
				transform.localPosition = _initPosition;
			yield return null;
		}
	}

	//이 함수를 overrided 해서 버튼의 기능을 연출하면 된다.
	public virtual void Pressed(){}
	public virtual void Released(){}
	public virtual void Pressing(){}

	private void OnPressed()
	{
		SetAnimationState(AnimationState.PRESSED);
		PlayAudio(pressedSfx);
		Pressed();
	}

	private void OnReleased()
	{
		SetAnimationState(AnimationState.RELEASED);
		PlayAudio(releasedSfx);
		Released();
	}
	
	/// <summary>
	/// Counts down real time by default, since dividing by timeScale undoes its scaling. It ends
	/// early once the state changes.
	/// </summary>
	private IEnumerator Delay(float delay, AnimationState state, bool isRelatedToTimeScale = false)
	{
		float progress = delay;
		while(progress > 0 && state == currentAnimationState)
		{
			if(isRelatedToTimeScale)
				progress -= Time.deltaTime;
			else
				progress -= Time.deltaTime / Time.timeScale;
			yield return null;
		}
	}

	private IEnumerator EasingFunction(AnimationState state, float delay)
	{
		// For PRESSED and END the navigator returns 1 at once, so scale is zeroed and restored
		// within this same call, with no visible change.
		transform.localScale = Vector3.zero;

		if(delay > 0)
			yield return StartCoroutine(Delay(delay, state));	
		
		float progress = 0;
		if(EasingNavigator(progress) < 1)
		{
			do
			{
				progress = EasingNavigator(progress);
				yield return null;
			}
			while(progress < 1 && state == currentAnimationState);
		}
		
		// Snaps to the final values even when the loop was cut short.
		transform.localScale = initScale;
		transform.localPosition = _initPosition;
	}

	private float EasingNavigator(float progress)
	{
		switch(currentAnimationState)
		{
		//pressing 중
		case AnimationState.PRESSED:
			return 1;
		//화면에 막 등장
		case AnimationState.START:
			return StartAnimation(progress);
		//화면 초기화 될 무렵 
		case AnimationState.END:
			return 1;
		case AnimationState.NONE:
			return 0;
		case AnimationState.RELEASED:
			return ReleasedAnimation(progress);
		default:
			return 1;
		}
	}
	
	//일단 버튼의 스타트, 프레스, 릴리즈 함수가 무엇인가에 상관없이 하나의 animation을 발동시키도록 한 걸 call core로 해서 상호 조정 하도록 한다.
	//pressed animation은 지속되고 있으므로 체크하지 않는다. 그리고 pressed가 terminate 되면 현재 EasingFunction은 dispatch 되므로 end animation에 관해서는 체크하지 않는다. 
	

	//const ease difference local others
	public virtual float StartAnimation(float progress)
	{
		// progress is fed back in as returned by GenerateValue, and the loop stops once it reaches
		// 1.
		EaseInfo startInfo = new EaseInfo(1, DG.Tweening.Ease.OutElastic, 1.7f);
        EaseResult easeResult = startInfo.GenerateValue(progress, false);
        progress = easeResult.progress;
		transform.localScale = initScale * easeResult.value;
		return progress;
	}

	public virtual float ReleasedAnimation(float progress)
	{
		EaseInfo startInfo = new EaseInfo(1, DG.Tweening.Ease.OutElastic, 1.7f);
        EaseResult easeResult = startInfo.GenerateValue(progress, false);
        progress = easeResult.progress;
		transform.localScale = initScale * easeResult.value;
		return progress;
	}
	
	private void SetAnimationState(AnimationState state)
	{
		currentAnimationState = state;

		if(animationCoroutine != null)
			StopCoroutine(animationCoroutine);

		// Only the appearance and end states wait the inspector delay. Releases animate at once.
		if(state == AnimationState.START || state == AnimationState.END)
		{
			animationCoroutine = StartCoroutine(EasingFunction(state, delay));
		}
		else
		{
			animationCoroutine = StartCoroutine(EasingFunction(state, 0));
		}
	}

	private void PlayAudio(AudioClip[] clips)
	{
		// An empty array plays nothing. Range with ints excludes the upper bound, so any clip can
		// be picked.
		if(clips.Length > 0)
			Sfx.player.PlaySFX(clips[UnityEngine.Random.Range(0, clips.Length)]);
	}


}
