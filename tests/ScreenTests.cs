/*
 * Checks three screen helpers: EaseInfo.GenerateValue stepping an eased value by real or scaled
 * time, ScreenPlacement putting an object at one of nine screen anchors with a margin, and
 * TextResizer.ResizeScale widening x with the aspect ratio.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

public class EaseInfoTests
{
	[Fact]
	public void GenerateValueAdvancesByRealOrScaledTimeOverTheDuration()
	{
		World.Fresh();
		Time.timeScale = 0.5f;
		// One frame is 1/60 s. Over a 0.5 s duration, real time adds 1/30 = 2/60, and scaled time
		// at 0.5 adds 1/60.
		Host.Frame();
		EaseInfo info = new EaseInfo(0.5f, Ease.OutQuart);

		EaseResult real = info.GenerateValue(0.25f);
		EaseResult scaled = info.GenerateValue(0.25f, true);

		Assert.Equal(0.25f + 2f / 60, real.progress, 5);
		Assert.Equal(0.25f + 1f / 60, scaled.progress, 5);
		Assert.Equal(DOVirtual.EasedValue(0, 1, real.progress, Ease.OutQuart), real.value, 5);
		Assert.Equal(DOVirtual.EasedValue(0, 1, scaled.progress, Ease.OutQuart), scaled.value, 5);
	}
}

public class ScreenPlacementExtensionTests
{
	[Fact]
	public void EachAnchorPlacesAtItsScreenPointWithTheMarginInward()
	{
		World.Fresh();
		Host.SetResolution(1081, 1920);
		GameObject cam = World.Go("Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(3, 2, -10);
		Camera camera = cam.AddComponent<Camera>();
		Transform target = World.Go("Target").transform;
		target.position = new Vector3(0, 0, 4);
		Vector2 m = new Vector2(20, 30);
		// Rows are top, middle and bottom, and columns are left, centre and right, indexed by the
		// ScreenPosition value, so the enum order must match this table.
		float[,] expected =
		{
			{ 20, 1890 }, { 560, 1890 }, { 1061, 1890 },
			{ 20, 930 }, { 560, 930 }, { 1061, 930 },
			{ 20, 30 }, { 560, 30 }, { 1061, 30 },
		};

		for (ScreenPosition p = ScreenPosition.UpperLeft; p <= ScreenPosition.LowerRight; p++)
		{
			target.gameObject.ScreenPlacement(p, m);
			Vector3 screen = camera.WorldToScreenPoint(target.position);
			Assert.Equal(expected[(int)p, 0], screen.x, 2);
			Assert.Equal(expected[(int)p, 1], screen.y, 2);
			// Placement changes only x and y, keeping the target's depth.
			Assert.Equal(4f, target.position.z, 4);
		}
	}
}

public class TextResizerTests
{
	[Fact]
	public void ResizeScaleWidensXWithTheAspectFrom9By16()
	{
		World.Fresh();
		Assert.Equal(new Vector3(2, 3, 4), TextResizer.ResizeScale(new Vector3(2, 3, 4)));

		Host.SetResolution(1440, 1920);
		Vector3 wide = TextResizer.ResizeScale(new Vector3(2, 3, 4));

		// 1440/1920 = 0.75 against 9/16 = 0.5625, so x becomes 2 × 1.333 ≈ 2.667.
		Assert.Equal(2f * 0.75f / 0.5625f, wide.x, 4);
		Assert.Equal(3f, wide.y);
		Assert.Equal(4f, wide.z);
	}
}
