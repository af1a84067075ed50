/*
 * Checks how LevelDesign turns a point into side effects. AddScore raises the score, updates and
 * saves the stat counters, and plays hundred callouts, the 300 badge and the new-record hint.
 * OnJumpNewPlat scores only an unstomped platform and resets the difficulty time scale and gravity
 * from the score. Each test starts from World.Fresh and World.Game and ends by asserting
 * World.Errors is empty.
 */
using UnityEngine;
using Xunit;

public class LevelDesignTests
{
	/// <summary>
	/// Reads one counter from TrophyManager.dataCollector, indexed by the enum's integer value.
	/// </summary>
	static int Data(TrophyManager.DataType type) { return TrophyManager.dataCollector[(int)type]; }

	[Fact]
	public void AddScoreRecordsTheRunAndTotals()
	{
		World.Fresh();
		World.Game();
		// Starting TotalScores at 40 makes the two points added below show as 42.
		TrophyManager.SetDataValue(TrophyManager.DataType.TotalScores, 40);

		LevelDesign.AddScore();
		// WithOutBoost ends at 1 while the score ends at 2, so the call made after hotspotCount
		// became 1 did not count toward it.
		LevelDesign.hotspotCount = 1;
		LevelDesign.AddScore();

		Assert.Equal(2, LevelDesign.score);
		Assert.Equal(2, Data(TrophyManager.DataType.ScoreInOneGame));
		Assert.Equal(1, Data(TrophyManager.DataType.WithOutBoost));
		Assert.Equal(42, Data(TrophyManager.DataType.TotalScores));
		Assert.Equal(20f, ColorChanger.script.colorAngleTo);
		// Reselects the persistent data folder so the PlayerPrefs reads below see what the two
		// calls saved there.
		Host.SetDataFolder(Application.persistentDataPath);
		Assert.Equal(2, PlayerPrefs.GetInt("ScoreInOneGame"));
		Assert.Equal(42, PlayerPrefs.GetInt("TotalScores"));
		Assert.Empty(World.Errors());
	}

	[Fact]
	public void HundredsAreCalledOutAndThe300BadgeComesOnce()
	{
		World.Fresh();
		World.Game();
		// Marking all eight trophies unlocked keeps trophy hints out of the way, so hint checks
		// below reflect only score events.
		TrophyManager.trophies = new[] { 1, 1, 1, 1, 1, 1, 1, 1 };
		Sfx sfx = Sfx.player;

		// Going from 99 to 100 plays the first score voice and starts the high-score particles
		// without showing a hint.
		LevelDesign.score = 99;
		LevelDesign.AddScore();
		Assert.Contains(sfx.playingSfx, a => a.clip == World.Player.scoreVoice[0]);
		Assert.True(World.Player.highScorePar.isPlaying);
		Assert.False(TrophyHint.instance.gameObject.activeSelf);

		// 298 to 299 grants nothing, and 299 to 300 plays the third voice, saves IsGetBadge and
		// shows the badge hint.
		LevelDesign.score = 298;
		LevelDesign.AddScore();
		Assert.Equal(0, PlayerPrefs.GetInt("IsGetBadge"));
		LevelDesign.AddScore();
		Assert.Contains(sfx.playingSfx, a => a.clip == World.Player.scoreVoice[2]);
		Assert.Equal(1, PlayerPrefs.GetInt("IsGetBadge"));
		Assert.Equal("EPIC Badge", TrophyHint.instance.textMeshLineTwo.text);

		// With the hint hidden, scoring from 350 must not bring it back, so the badge comes only
		// once.
		TrophyHint.instance.gameObject.SetActive(false);
		LevelDesign.score = 350;
		LevelDesign.AddScore();
		Assert.False(TrophyHint.instance.gameObject.activeSelf);
		Assert.Empty(World.Errors());
	}

	[Fact]
	public void PassingTheTopScoreShowsNewRecordOnce()
	{
		World.Fresh();
		// With a top score of 1, reaching 1 only ties it and reaching 2 passes it.
		World.Game(topScore: 1);
		TrophyManager.trophies = new[] { 1, 1, 1, 1, 1, 1, 1, 1 };

		LevelDesign.AddScore();
		Assert.False(TrophyHint.instance.gameObject.activeSelf);
		LevelDesign.AddScore();
		Assert.True(TrophyHint.instance.gameObject.activeSelf);
		Assert.Equal(" ", TrophyHint.instance.textMeshLineOne.text);
		Assert.Contains(Sfx.player.playingSfx, a => System.Array.IndexOf(PlayerBehavior.performer.newRecord, a.clip) >= 0);

		TrophyHint.instance.gameObject.SetActive(false);
		LevelDesign.AddScore();
		Assert.False(TrophyHint.instance.gameObject.activeSelf);
		Assert.Empty(World.Errors());
	}

	[Fact]
	public void OnlyTheFirstLandingScoresAndDifficultyFollowsScore()
	{
		World.Fresh();
		World.Game();
		TrophyManager.trophies = new[] { 1, 1, 1, 1, 1, 1, 1, 1 };
		LevelDesign level = LevelDesign.script;
		level.gameObject.SetActive(true);
		GameController.ScrollRoot = World.Go("Scroll").transform;
		LevelDesign.ThisPlat = World.Plat(5f);

		LevelDesign.score = 99;
		level.OnJumpNewPlat();
		Assert.Equal(100, LevelDesign.score);
		Assert.True(LevelDesign.ThisPlat.isStomped);
		// At 100 the scale is 0.85 + 100 × 0.005 = 1.35, and gravity y is -10 × √1.35 ≈ -11.62.
		Assert.Equal(0.85f + 100 * 0.005f, LevelDesign.DifficultyTimeScale, 4);
		Assert.Equal(-10f * Mathf.Sqrt(1.35f), Physics2D.gravity.y, 4);

		// The platform is already stomped, so the score stays 149, yet the scale is recomputed to
		// 0.85 + 149 × 0.005 = 1.595.
		LevelDesign.score = 149;
		level.OnJumpNewPlat();
		Assert.Equal(149, LevelDesign.score);
		Assert.Equal(1.595f, LevelDesign.DifficultyTimeScale, 4);

		LevelDesign.score = 180;
		// The scale stays at 1.595 rather than the linear 0.85 + 180 × 0.005 = 1.75.
		level.OnJumpNewPlat();
		Assert.Equal(1.595f, LevelDesign.DifficultyTimeScale, 4);

		LevelDesign.score = 300;
		level.OnJumpNewPlat();
		// At 300 the scale is 1.6 + 0.9 × (1 - 0.99^100) ≈ 1.6 + 0.9 × 0.634 ≈ 2.17, rising toward
		// 2.5 as the exponent grows.
		float expected = 1.6f + 0.9f * (1f - Mathf.Pow(0.99f, 100));
		Assert.Equal(expected, LevelDesign.DifficultyTimeScale, 4);
		Assert.Equal(-10f * Mathf.Sqrt(expected), Physics2D.gravity.y, 4);
		Assert.Empty(World.Errors());
	}
}
