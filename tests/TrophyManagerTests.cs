/*
 * Checks TrophyManager, which unlocks trophies from the counters in dataCollector. It saves
 * counters and unlocks to PlayerPrefs, queues new unlocks and shows a hint for them. It also
 * covers clearing all progress, unlocking everything, and reporting to the Google Play service.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrophyManagerTests
{
	/// <summary>
	/// A new random temp folder plus DeleteAll means each test starts with no saved progress.
	/// </summary>
	static void FreshData()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName());
		Host.SetDataFolder(dir);
		PlayerPrefs.DeleteAll();
	}

	static void Set(int totalPlays, int score, int hotSpots, int exactHundred, int withoutBoost)
	{
		TrophyManager.dataCollector[(int)TrophyManager.DataType.TotalPlayTimes] = totalPlays;
		TrophyManager.dataCollector[(int)TrophyManager.DataType.ScoreInOneGame] = score;
		TrophyManager.dataCollector[(int)TrophyManager.DataType.HotSpotsInOneGame] = hotSpots;
		TrophyManager.dataCollector[(int)TrophyManager.DataType.ExactHundred] = exactHundred;
		TrophyManager.dataCollector[(int)TrophyManager.DataType.WithOutBoost] = withoutBoost;
		TrophyManager.CheckTrophyAll(true);
	}

	[Fact]
	public void CheckTrophyAllUnlocksFromSavedValues()
	{
		FreshData();
		// Only saved values feed this check; the 50 score unlocks the first two trophies and saves
		// LevelOne.
		PlayerPrefs.SetInt("ScoreInOneGame", 50);
		PlayerPrefs.SetInt("ExactHundred", 99);
		TrophyManager.Initialize();

		TrophyManager.CheckTrophyAll(true);

		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0 }, TrophyManager.trophies);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOne"));
		Assert.False(PlayerPrefs.HasKey("DoesntMatter"));
	}

	[Fact]
	public void EachTrophyUnlocksAtItsThreshold()
	{
		FreshData();
		TrophyManager.Initialize();

		// Counters climb toward 100 plays, 200 score, 5 hot spots, 100 exact and 50 without boost.
		// Trophy 0 stays unlocked even when exactHundred drops from 101 to 99.
		Set(99, 49, 4, 101, 49);
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0 }, TrophyManager.trophies);
		Set(99, 149, 4, 99, 49);
		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0 }, TrophyManager.trophies);
		Set(99, 199, 4, 99, 49);
		Assert.Equal(new[] { 1, 1, 0, 0, 1, 0, 0, 0 }, TrophyManager.trophies);
		Set(100, 200, 5, 100, 50);
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 1 }, TrophyManager.trophies);
	}

	[Fact]
	public void NewUnlockIsSavedQueuedAndHintedOnce()
	{
		World.Fresh();
		World.Game();
		// With trophy 0 already held, a 50 score queues only trophy 1. TotalPlayTimes adds 2 + 3 =
		// 5 and is saved.
		TrophyManager.trophies[0] = 1;

		TrophyManager.SetDataValue(TrophyManager.DataType.ScoreInOneGame, 50);
		TrophyManager.AddDataValue(TrophyManager.DataType.TotalPlayTimes, 2);
		TrophyManager.AddDataValue(TrophyManager.DataType.TotalPlayTimes, 3);

		Assert.Equal(new[] { 1 }, TrophyManager.trophiesReadyToUnlock);
		Assert.Equal("Level One", TrophyHint.instance.textMeshLineTwo.text);
		Assert.True(TrophyHint.instance.gameObject.activeSelf);
		Host.SetDataFolder(Application.persistentDataPath);
		Assert.Equal(50, PlayerPrefs.GetInt("ScoreInOneGame"));
		Assert.Equal(5, PlayerPrefs.GetInt("TotalPlayTimes"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOne"));

		// Relocking trophy 0 and raising the score shows its hint, "Light", while the queue still
		// holds only trophy 1.
		TrophyManager.trophies[0] = 0;
		TrophyManager.SetDataValue(TrophyManager.DataType.ScoreInOneGame, 60);
		Assert.Equal(new[] { 1 }, TrophyManager.trophiesReadyToUnlock);
		Assert.Equal("Light", TrophyHint.instance.textMeshLineTwo.text);
		Assert.Empty(World.Errors());
	}

	[Fact]
	public void ClearStorageForgetsAllProgress()
	{
		FreshData();
		TrophyManager.Initialize();
		Set(100, 200, 5, 100, 50);

		// Both arrays return to zero and the saved keys are removed.
		TrophyManager.ClearStorage();

		Assert.All(TrophyManager.trophies, t => Assert.Equal(0, t));
		Assert.All(TrophyManager.dataCollector, d => Assert.Equal(0, d));
		Host.SetDataFolder(Application.persistentDataPath);
		Assert.False(PlayerPrefs.HasKey("LGND"));
		Assert.False(PlayerPrefs.HasKey("ScoreInOneGame"));
	}

	[Fact]
	public void UnlockAllKeepsEverySongAndReloadsTheTitle()
	{
		World.Fresh("Title");
		World.Game();

		TrophyManager.UnlockAll();
		// Trophy 0 is not queued. About two seconds later the title scene reloads, and reading the
		// saved data back finds all eight unlocked.
		Assert.Equal(new[] { 2, 5, 3, 6, 1, 4, 7 }, TrophyManager.trophiesReadyToUnlock);
		World.Run(2.1f);

		Assert.Equal("Title", Host.SceneName);
		Host.SetDataFolder(Application.persistentDataPath);
		TrophyManager.Initialize();
		Assert.All(TrophyManager.trophies, t => Assert.Equal(1, t));
	}

	[Fact]
	public void SignedInServiceGetsAchievementsAndScore()
	{
		World.Fresh();
		GooglePlayConnection.Instance.Connect();
		// With a connection open, the counters from a 300 run send four achievement IDs and a
		// leaderboard score of 300, which the service prints.
		LevelDesign.score = 300;

		Set(0, 300, 0, 0, 0);
		SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
		SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById("High Score");

		Assert.Equal("achievements: ACHIEVEMENT_ID_LEVEL_ONE, ACHIEVEMENT_ID_HONESTY_N_TIME, ACHIEVEMENT_ID_LEGEND, ACHIEVEMENT_ID_SCORE_300", World.Printed[0]);
		Assert.Equal("leaderboard: High Score 300", World.Printed[1]);
	}
}
