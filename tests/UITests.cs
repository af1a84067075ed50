/*
 * Checks the UI layer. UIManager shows one state and one layer at a time, waits for AssetHolder
 * before switching states, adopts added buttons and passes touches only to the current layer.
 * UIButton keeps its edge gap on wide screens and pops in after a delay. ScenePreloader hides the
 * UI and holds a loaded scene until activation is allowed.
 */
using UnityEngine;
using Xunit;

public class UIManagerTests
{
	/// <summary>
	/// Records each press and release in log, so the test can see which touches reached it.
	/// </summary>
	class Probe : UIButton
	{
		public string log = "";
		public override void Pressed() { log += "p"; }
		public override void Released() { log += "r"; }
	}

	static GameObject Layer(UIType type, int n) { return UIManager.types[(int)type].layers[n].gameObject; }

	/// <summary>
	/// Clearing isInitialized lets Init run again on the new UI, and marking AssetHolder ready lets
	/// state switches go through.
	/// </summary>
	static UIManager Ready<T>() where T : UIButton
	{
		World.Fresh();
		UIManager manager = World.UI<T>();
		UIManager.isInitialized = false;
		manager.Init();
		AssetHolder.isInitialized = true;
		return manager;
	}

	[Fact]
	public void SwitchUIShowsOnlyTheChosenStateAndLayer()
	{
		Ready<UIButton>();

		// Only the Play root and its layer 1 are shown, and the button learns its layer number.
		UIManager.SwitchUI(UIType.Play, 1);
		for (UIType t = UIType.Title; t <= UIType.NONE_UI; t++)
			Assert.Equal(t == UIType.Play, UIManager.types[(int)t].gameObject.activeSelf);
		Assert.False(Layer(UIType.Play, 0).activeSelf);
		Assert.True(Layer(UIType.Play, 1).activeSelf);
		Assert.Equal(1, Layer(UIType.Play, 1).GetComponentInChildren<UIButton>().layer);

		// The one-argument form changes only the layer and keeps the current state.
		UIManager.SwitchUI(0);
		Assert.Equal(UIType.Play, UIManager.currentState);
		Assert.True(Layer(UIType.Play, 0).activeSelf);
		Assert.False(Layer(UIType.Play, 1).activeSelf);
		Assert.Equal(0, Layer(UIType.Play, 0).GetComponentInChildren<UIButton>().layer);
	}

	[Fact]
	public void SwitchToAStateWaitsForTheAssetHolder()
	{
		Ready<UIButton>();
		UIManager.SwitchUI(UIType.Title, 0);
		// With AssetHolder not ready, the switch is ignored entirely and Title layer 0 stays.
		AssetHolder.isInitialized = false;

		UIManager.SwitchUI(UIType.Credits, 1);

		Assert.Equal(UIType.Title, UIManager.currentState);
		Assert.Equal(0, UIManager.currentLayer);
		Assert.True(UIManager.types[(int)UIType.Title].gameObject.activeSelf);
		Assert.False(UIManager.types[(int)UIType.Credits].gameObject.activeSelf);
	}

	[Fact]
	public void AddButtonPutsTheButtonUnderTheLayerAtItsPlace()
	{
		Ready<UIButton>();
		UIManager.SwitchUI(UIType.Title, 1);
		GameObject go = World.Go("Dot");
		go.transform.position = new Vector3(1000.5f, -2f, 0.6f);
		go.transform.localScale = new Vector3(2, 0.15f, 1);
		UIButton dot = go.AddComponent<UIButton>();
		dot.isIgnoreScreen = true;

		// The button is reparented under the layer, listed in its UILayerTag, and its local
		// position and scale are kept as its initial values. With isIgnoreScreen set, its world
		// position survives a switch.
		UIManager.AddButton(dot, UIType.Title, 1);

		GameObject layer = Layer(UIType.Title, 1);
		Assert.Same(layer.transform, go.transform.parent);
		Assert.Contains(dot, layer.GetComponent<UILayerTag>().buttons);
		Assert.Equal(go.transform.localPosition, dot.initPosition);
		Assert.Equal(new Vector3(2, 0.15f, 1), dot.initScale);
		UIManager.SwitchUI(UIType.Title, 1);
		Assert.Equal(1, dot.layer);
		Assert.Equal(new Vector3(1000.5f, -2f, 0.6f), go.transform.position);
	}

	[Fact]
	public void TouchesReachButtonsOfTheCurrentLayerOnly()
	{
		Ready<Probe>();
		UIManager.SwitchUI(UIType.Title, 0);
		Probe probe = (Probe)Layer(UIType.Title, 0).GetComponentInChildren<UIButton>();
		World.Run(1.2f);
		// The touch lands at (540 + 216, 960 + 216) = (756, 1176). Only the round where the probe
		// is on layer 0 reaches it, and a touch 300 pixels to the right misses.
		Vector2 at = new Vector2(540 + 1080 / 5f, 960 + 960 * (1 / (40f / 9)));

		for (int layer = 0; layer < 2; layer++)
		{
			probe.layer = layer;
			Host.TouchDown(at);
			Host.Frame();
			Host.TouchUp();
			Host.Frame();
		}
		Host.TouchDown(at + new Vector2(300, 0));
		Host.Frame();
		Host.TouchUp();
		Host.Frame();

		Assert.Equal("pr", probe.log);
	}
}

public class UIButtonTests
{
	/// <summary>
	/// Records the initial transform before Init, which then applies the screen adjustment.
	/// </summary>
	static UIButton Button(float x, bool ignoreScreen)
	{
		GameObject go = World.Go("Button");
		go.transform.localPosition = new Vector3(x, 1, 0.5f);
		go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		UIButton b = go.AddComponent<UIButton>();
		b.isIgnoreScreen = ignoreScreen;
		b.GetInitInfo();
		b.Init();
		return b;
	}

	[Fact]
	public void InitKeepsTheGapToTheNearestEdgeOnWideScreens()
	{
		World.Fresh();
		// At a ratio of 1.2, buttons at ±2 move out to ±2.5, while one ignoring the screen stays
		// at 2. After a frame the position is restored even when zeroed.
		AssetHolder.screenRatioAdjust = 1.2f;

		UIButton right = Button(2f, false);
		UIButton left = Button(-2f, false);
		UIButton kept = Button(2f, true);

		Assert.Equal(new Vector3(2.5f, 1, 0.5f), right.transform.localPosition);
		Assert.Equal(new Vector3(-2.5f, 1, 0.5f), left.transform.localPosition);
		Assert.Equal(new Vector3(2f, 1, 0.5f), kept.transform.localPosition);
		right.transform.localPosition = Vector3.zero;
		Host.Frame();
		Assert.Equal(new Vector3(2.5f, 1, 0.5f), right.transform.localPosition);
	}

	[Fact]
	public void ButtonPopsInAfterItsDelayAndAgainOnRelease()
	{
		World.Fresh();
		Sfx sfx = World.Sfx();
		GameObject go = World.Go("Button");
		go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		UIButton b = go.AddComponent<UIButton>();
		b.GetInitInfo();
		b.delay = 0.5f;
		b.releasedSfx = World.Clips("Release", 1);

		// With a 0.5 s delay, the scale is still zero at 0.4 s, growing at 0.9 s and full by 1.6
		// s.
		b.Init();
		World.Run(0.4f);
		Assert.Equal(Vector3.zero, go.transform.localScale);
		World.Run(0.5f);
		Assert.NotEqual(Vector3.zero, go.transform.localScale);
		World.Run(0.7f);
		Assert.Equal(b.initScale, go.transform.localScale);

		// Release dips the scale and plays the release clip, then the scale returns within a
		// second.
		b.SetReleased();
		World.Run(0.1f);
		Assert.NotEqual(b.initScale, go.transform.localScale);
		Assert.Equal(b.releasedSfx[0], sfx.playingSfx[0].clip);
		World.Run(1f);
		Assert.Equal(b.initScale, go.transform.localScale);
	}
}

public class ScenePreloaderTests
{
	[Fact]
	public void LoadSceneHidesTheUIAndSwitchesOnlyWhenAllowed()
	{
		World.Fresh("Next", "Last");
		World.UI<UIButton>().Init();
		AssetHolder.isInitialized = true;
		UIManager.SwitchUI(UIType.Title, 0);

		// Loading hides the UI at once. The load stops at 0.9 progress and the scene stays "Test"
		// until activation is allowed.
		ScenePreloader.LoadScene("Next");
		Assert.Equal(UIType.NONE_UI, UIManager.currentState);
		Assert.False(UIManager.types[(int)UIType.Title].gameObject.activeSelf);
		World.Run(3f);
		Assert.Equal("Test", Host.SceneName);
		Assert.Equal(0.9f, ScenePreloader.async.progress, 4);
		ScenePreloader.async.allowSceneActivation = true;
		Host.Frame();
		Assert.Equal("Next", Host.SceneName);

		// Loading by index with true reaches "Last" by itself after about two seconds.
		ScenePreloader.LoadScene(2, true);
		World.Run(2.1f);
		Assert.Equal("Last", Host.SceneName);
	}
}
