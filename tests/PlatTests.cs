/*
 * Checks the platform cycle and hot spots. A platform pushed down to y 0.05 is recycled in the
 * next frame: it is lifted 12 units, given the next ID after LevelDesign.SumPlatID and moved to
 * the end of AssetHolder's list, with a new width and a sideways sine swing. An unstomped platform
 * also scores. Hot spots appear by platform ID, and the combo climax parks the platform.
 * HotSpotTests check when CheckHotSpot fires and what it changes.
 */
using UnityEngine;
using Xunit;

public class PlatTests
{
	/// <summary>
	/// One frame at y 0.05 is enough for a recycle, as the first test shows.
	/// </summary>
	static void Crush(Plat plat)
	{
		plat.transform.position = new Vector3(0, 0.05f, 0);
		Host.Frame();
	}

	[Fact]
	public void CrushedPlatRecyclesAboveWithTheNextID()
	{
		World.Fresh();
		World.Game();
		TrophyManager.trophies = new[] { 1, 1, 1, 1, 1, 1, 1, 1 };
		Plat plat = World.Plat(0.05f);
		Plat other = World.Plat(4f);
		LevelDesign.SumPlatID = 7;

		Host.Frame();

		// 0.05 + 12 = 12.05.
		Assert.Equal(12.05f, plat.transform.position.y, 4);
		Assert.Equal(1, LevelDesign.score);
		Assert.Equal(8, plat.platID);
		// The recycled plat moves behind the one still in play.
		Assert.Same(plat, AssetHolder.instance.plats[1]);
		Assert.Same(other, AssetHolder.instance.plats[0]);
		Assert.Equal(2.5f, plat.transform.localScale.x, 3);
		Assert.Equal(1f, plat.sin.magnitude, 3);
		// x follows magnitude × sin(progress × 2π), so with magnitude 1 the plat swings at most
		// one unit either side.
		Assert.Equal(plat.sin.magnitude * Mathf.Sin(plat.sin.progress * 2f * Mathf.PI), plat.transform.position.x, 4);
		Assert.True(World.Player.crushPar.isPlaying);

		// A stomped plat is recycled without scoring, and its stomp flag is cleared for reuse.
		plat.isStomped = true;
		Crush(plat);
		Assert.Equal(1, LevelDesign.score);
		Assert.False(plat.isStomped);
		Assert.Empty(World.Errors());
	}

	[Fact]
	public void HotSpotsSpawnOnEveryTenthAndEachFiftyPlusFifthPlat()
	{
		World.Fresh();
		World.Game();
		Plat plat = World.Plat(4f);
		LevelDesign.SumPlatID = 0;

		for (int id = 1; id <= 60; id++)
		{
			plat.isStomped = true;
			Crush(plat);
			Assert.Equal(id, plat.platID);
			// Over IDs 1 to 60 this gives 5, 10, 20, 30, 40, 50, 55 and 60.
			bool spawned = id % 10 == 0 || id % 50 == 5;
			Assert.Equal(spawned, plat.hotSpotScript.available);
			Assert.Equal(spawned, plat.hotSpotScript.gameObject.activeSelf);
			if (spawned)
			{
				Vector3 spot = plat.hotSpotScript.transform.position;
				// The spot keeps at least 0.25 inside each end of the plat, at the plat's height
				// and at z -2.
				float reach = plat.transform.lossyScale.x * 0.5f - 0.25f;
				Assert.InRange(spot.x - plat.transform.position.x, -reach, reach);
				Assert.Equal(plat.transform.position.y, spot.y, 4);
				Assert.Equal(-2f, spot.z, 4);
			}
		}
		Assert.Empty(World.Errors());
	}

	[Fact]
	public void ClimaxEndParksPlatAndGivesHotSpotAfterThreeBoosts()
	{
		World.Fresh();
		World.Game();
		Plat plat = World.Plat(4f);
		LevelDesign.SumPlatID = 0;
		plat.SpawnHotSpot();
		// Two boosts at recycle only reset the count to 0; the plat is not parked.
		LevelDesign.comboBoost = 2;

		plat.isStomped = true;
		Crush(plat);
		Assert.Equal(0, LevelDesign.comboBoost);

		// With the combo effect playing, 0.18 s left and three boosts, the recycle parks the plat:
		// no swing, period 10, boosts reset, and a hot spot at its centre.
		LevelDesign.script.comboEffectPlaying = true;
		LevelDesign.script.comboTime = 0.18f;
		LevelDesign.comboBoost = 3;
		plat.isStomped = true;
		Crush(plat);

		Assert.Equal(0f, plat.sin.magnitude);
		Assert.Equal(10f, plat.sin.period);
		Assert.Equal(0, LevelDesign.comboBoost);
		Assert.True(plat.hotSpotScript.available);
		Assert.Equal(plat.transform.position, plat.hotSpotScript.transform.position);
		Assert.Empty(World.Errors());
	}
}

public class HotSpotTests
{
	[Fact]
	public void CheckHotSpotFiresOnceWithinReachOutsideTheClimax()
	{
		World.Fresh();
		World.Game();
		World.Music();
		// The hot spot path here runs with music and a theme manager carrying a blur effect in
		// place.
		ThemeManager.script = World.Go("Theme", false).AddComponent<ThemeManager>();
		ThemeManager.script.blur = ThemeManager.script.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Blur>();
		PlayerBehavior player = World.Player;
		player.gameObject.SetActive(true);
		Plat plat = World.Plat(4f);
		plat.SpawnHotSpot();
		HotSpot spot = plat.hotSpotScript;
		Vector3 at = new Vector3(0, 4, -2);
		spot.transform.position = at;

		// 0.7 to the side is out of reach.
		player.transform.position = at + new Vector3(0.7f, 0, 0);
		Assert.False(spot.CheckHotSpot(player));
		// This offset is in reach even 5 units off in z, but a playing combo effect blocks it.
		player.transform.position = at + new Vector3(0.4f, -0.4f, 5f);
		LevelDesign.script.comboEffectPlaying = true;
		Assert.False(spot.CheckHotSpot(player));
		LevelDesign.script.comboEffectPlaying = false;
		Assert.Equal(0, LevelDesign.comboBoost);

		// The hit adds a boost, sets comboTime to 1, and hides the plat and stops its swing.
		Assert.True(spot.CheckHotSpot(player));
		Assert.False(spot.available);
		Assert.Equal(1, LevelDesign.comboBoost);
		Assert.Equal(1f, LevelDesign.script.comboTime);
		Assert.False(plat.meshRenderer.enabled);
		Assert.False(plat.sin.enabled);

		// The spot is no longer available, so returning to it does not fire again.
		spot.transform.position = at;
		Assert.False(spot.CheckHotSpot(player));
		Assert.Equal(1, LevelDesign.comboBoost);
		Assert.Empty(World.Errors());
	}
}
