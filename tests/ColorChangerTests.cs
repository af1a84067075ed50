/*
 * Tests of ColorChanger, which turns a hue angle into colour A and its thirds B and C and writes
 * them into two sets of materials. SetInstant jumps straight to the target angle, while frames
 * ease the angle toward it the short way round the circle.
 */
using UnityEngine;
using Xunit;

public class ColorChangerTests
{
	/// <summary>
	/// Compares each channel to four decimal places, since colours computed from the angle don't
	/// match the literals exactly.
	/// </summary>
	static void Same(Color expected, Color actual)
	{
		Assert.Equal(expected.r, actual.r, 4);
		Assert.Equal(expected.g, actual.g, 4);
		Assert.Equal(expected.b, actual.b, 4);
		Assert.Equal(expected.a, actual.a, 4);
	}

	[Fact]
	public void SetInstantColoursTheAngleAndItsThirds()
	{
		World.Fresh();
		ColorChanger colors = World.Go("Colors").AddComponent<ColorChanger>();
		Material glow = new Material();
		glow.SetColor("_Color", new Color(0, 0, 0, 0.3f));
		Material tint = new Material();
		tint.SetColor("_TintColor", new Color(0, 0, 0, 0.6f));
		Material big = new Material();
		big.color = new Color(0, 0, 0, 0.4f);
		colors.colorMaterialsA = new[] { glow, tint };
		colors.colorMaterialsB = new[] { big };
		// 390 is wrapped to 30, and at 30 degrees A is (0.8, 0.5, 0.2); B and C hold the same
		// three values shifted one and two places along the channels.
		colors.colorAngleNow = 200;
		colors.colorAngleTo = 390;

		colors.SetInstant();
		// colorC is only checked after SetColorC(1) has been called.
		colors.SetColorC(1);

		Assert.Equal(30f, colors.colorAngleNow);
		Same(new Color(0.8f, 0.5f, 0.2f, 1), colors.colorA);
		Same(new Color(0.5f, 0.2f, 0.8f, 1), colors.colorB);
		Same(new Color(0.2f, 0.8f, 0.5f, 1), colors.colorC);
		// Each material keeps its own alpha and takes only the colour's red, green and blue: glow
		// and tint from A, big from B. tint only had _TintColor, so that property is the one
		// written, and no _Color is added.
		Same(new Color(0.8f, 0.5f, 0.2f, 0.3f), glow.GetColor("_Color"));
		Same(new Color(0.8f, 0.5f, 0.2f, 0.6f), tint.GetColor("_TintColor"));
		Assert.False(tint.HasProperty("_Color"));
		Same(new Color(0.5f, 0.2f, 0.8f, 0.4f), big.color);
	}

	[Fact]
	public void UpdateTurnsTheAngleTheShortWayRound()
	{
		World.Fresh();
		GameObject cam = World.Go("Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		ColorChanger colors = World.Go("Colors").AddComponent<ColorChanger>();
		// The short way from 350 to 10 goes up through 360, 20 degrees. After one frame the angle
		// is just below 0 (DeltaAngle between -10 and 0), and after 3 more seconds it settles on
		// 10.
		colors.colorAngleNow = 350;
		colors.colorAngleTo = 10;

		Host.Frame();
		Assert.InRange(Mathf.DeltaAngle(0, colors.colorAngleNow), -10f, -0.01f);
		World.Run(3f);
		Assert.Equal(10f, Mathf.DeltaAngle(0, colors.colorAngleNow), 2);
		// At 10 degrees green is 0.2 + 2 * (10 / 120) * 0.6 = 0.3; the same formula gives 0.5 at
		// 30 degrees, as in the first test.
		Same(new Color(0.8f, 0.2f + 2 * (1 - 110f / 120) * 0.6f, 0.2f, 1), colors.colorA);
	}
}
