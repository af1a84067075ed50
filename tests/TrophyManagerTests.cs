using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrophyManagerTests
{
	static void FreshData()
	{
		string dir = Path.Combine(Path.GetTempPath(), "stomper-tests-" + Path.GetRandomFileName());
		Host.SetDataFolder(dir);
		PlayerPrefs.DeleteAll();
	}

	[Fact]
	public void CheckTrophyAllUnlocksFromSavedValues()
	{
		FreshData();
		PlayerPrefs.SetInt("ScoreInOneGame", 50);
		PlayerPrefs.SetInt("ExactHundred", 99);
		TrophyManager.Initialize();

		TrophyManager.CheckTrophyAll(true);

		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0 }, TrophyManager.trophies);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOne"));
		Assert.False(PlayerPrefs.HasKey("DoesntMatter"));
	}
}
