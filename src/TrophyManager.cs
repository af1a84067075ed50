/*
 * Keeps play statistics and trophy flags in static arrays, indexed by enum order and saved in
 * PlayerPrefs under each enum member's name. SetDataValue and AddDataValue save a statistic and
 * then re-check every trophy. A trophy that passes its test is flagged and saved, shown as a hint
 * and queued in trophiesReadyToUnlock for the title screen, and its Google Play achievement is
 * unlocked when connected. Initialize must run before any other call, since it creates the arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrophyManager : MonoBehaviour 
{
	public static int[] dataCollector;
	public static int[] trophies;

    /// <summary>
    /// Each member's position is its index in trophies and its name is its PlayerPrefs key, so
    /// reordering or renaming a member changes which saved value it reads. TrophyCount sets the
    /// array size.
    /// </summary>
    public enum TrophyGift
    {
        // use to index, don't remove element,only add element
        Lights,             
        LevelOne,   
        WhoYouAre,    
        Apocalypse,         
        HonestyNTime,       
        DoesntMatter,       
        StarDrive,
        LGND,
        TrophyCount,
        
    }
    /// <summary>
    /// Follows the same layout rule as TrophyGift: the position indexes dataCollector, the name is
    /// the storage key and DataCount sets the size.
    /// </summary>
    public enum DataType
    {
        TotalScores,
        TotalHotSpots,
        HotSpotsInOneGame,
        ScoreInOneGame,
        TotalPlayTimes,
        ExactHundred,
        WithOutBoost,
        DataCount
    }
	public enum CompareMethod
	{
		Less,
		LessEqual,
		Equal,
		GreaterEqual,
		Greater,
	}
   
    /// <summary>
    /// Holds the trophy indices unlocked during play, which TitleCam's unlock animations consume
    /// and clear.
    /// </summary>
    public static List<int> trophiesReadyToUnlock = new List<int>();

    /// <summary>
    /// Raises every statistic past its threshold, runs full checks with the run score at 100 and
    /// then 200, marks every trophy unlocked in memory and reloads the title scene.
    /// </summary>
    public static void UnlockAll()
    {
        SetDataValue(DataType.TotalScores,      10000);
        SetDataValue(DataType.TotalPlayTimes,   100);
        SetDataValue(DataType.TotalHotSpots,    50);
        SetDataValue(DataType.ExactHundred,     100);
        SetDataValue(DataType.HotSpotsInOneGame, 5);
        SetDataValue(DataType.WithOutBoost,     50);
        LevelDesign.score = 100;
        CheckTrophyAll(false);
        LevelDesign.score = 200;
        SetDataValue(DataType.ScoreInOneGame,   200);
        CheckTrophyAll(false);

        for (int i = 0; i < trophies.Length; i++)
            trophies[i] = 1;
        ScenePreloader.LoadScene("Title", true);
    }

	/// <summary>
	/// Creates new arrays and fills each flag and statistic from storage, using 0 where a key is
	/// absent.
	/// </summary>
	public static void Initialize()
	{
		dataCollector = new int[(int)TrophyManager.DataType.DataCount];
		trophies = new int[(int)TrophyManager.TrophyGift.TrophyCount];

		for (int i = 0; i < trophies.Length; i++) 
		{
			string s = ((TrophyGift)i).ToString ();
			if (PlayerPrefs.HasKey (s)) 
			{
				trophies [i] = PlayerPrefs.GetInt (s);
			} 
			else 
			{
				trophies [i] = 0;

			}
		}
        
		for (int i = 0; i < dataCollector.Length; i++) 
		{
			string s = ((DataType)i).ToString ();
			if (PlayerPrefs.HasKey (s)) 
			{
				dataCollector [i] = PlayerPrefs.GetInt (s);
			} 
			else 
			{
				dataCollector [i] = 0;
			}
		}

	}
	public static void SetDataValue(DataType dataType,int value)
	{
		int index = (int)dataType;
        
		dataCollector[index] = value;
			
		PlayerPrefs.SetInt((dataType).ToString(), dataCollector[index]);

	    // Each change triggers a full check that respects records, so a trophy is queued the first
	    // time its statistic passes.
	    CheckTrophyAll();
	}
	public static void AddDataValue(DataType dataType,int value)
	{
		int index = (int)dataType;
        
		dataCollector[(int)dataType]+=value;
			
		PlayerPrefs.SetInt((dataType).ToString(), dataCollector[index]);
			
        CheckTrophyAll();

    }
    

	/// <summary>
	/// With isIgnoreRecord true, trophies that are already unlocked are tested again, but no hints
	/// or queue entries are made. The 300 and 400 score achievements follow ScoreInOneGame, and
	/// LevelDesign.score is submitted to the leaderboard on every call while connected.
	/// </summary>
	public static void CheckTrophyAll(bool isIgnoreRecord = false)
	{
		for (int i = 0; i < (int)TrophyGift.TrophyCount; i++) {
			TrophyManager.CheckTrophy(i, isIgnoreRecord);
		}
	    if (dataCollector[(int)DataType.ScoreInOneGame] >= 300)
	    {
            
            if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
                SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_SCORE_300");
            
            if (dataCollector[(int)DataType.ScoreInOneGame] >= 400)
            {
                
                if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
                    SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_SCORE_400");
            }
	       
	    }
            

        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayManager>.Instance.SubmitScore("High Score", LevelDesign.score);
        }
    }
    private static void CheckTrophy(int id, bool isIgnoreRecord = false)
    {
        var trophy = (TrophyGift)id;

        // A trophy with flag 1 is skipped unless records are ignored.
        var isCondition = isIgnoreRecord ? true : trophies[id] != 1;

        string tag = string.Empty;
        string gpg = "NONE";

        if (isCondition)
        {

            switch (trophy)
            {
                case TrophyGift.Lights:
                    // Lights needs TotalPlayTimes ≥ 0, so it passes whenever the count is not
                    // negative.
                    isCondition = CompareCondition(TrophyGift.Lights,       DataType.TotalPlayTimes,     0, CompareMethod.GreaterEqual);
                    tag = "Light";
                    break;

                // song trophy
                case TrophyGift.LevelOne:
                    isCondition = CompareCondition(TrophyGift.LevelOne,     DataType.ScoreInOneGame,     50, CompareMethod.GreaterEqual);
                    tag = "Level One";
                    gpg = "ACHIEVEMENT_ID_LEVEL_ONE";
                    break;
                case TrophyGift.WhoYouAre:
                    isCondition = CompareCondition(TrophyGift.WhoYouAre,    DataType.TotalPlayTimes,     100, CompareMethod.GreaterEqual);
                    tag = "Who You Are";
                    gpg = "ACHIEVEMENT_ID_WHO_YOU_ARE";
                    break;
                case TrophyGift.Apocalypse:
                    isCondition = CompareCondition(TrophyGift.Apocalypse,   DataType.HotSpotsInOneGame,     5, CompareMethod.GreaterEqual);
                    tag = "Apocalypse";
                    gpg = "ACHIEVEMENT_ID_APOCALYPSE";
                    break;
                case TrophyGift.HonestyNTime:
                    isCondition = CompareCondition(TrophyGift.HonestyNTime, DataType.ScoreInOneGame,     150, CompareMethod.GreaterEqual);
                    tag = "Honesty & Time";
                    gpg = "ACHIEVEMENT_ID_HONESTY_N_TIME";
                    break;
                case TrophyGift.DoesntMatter:
                    // DoesntMatter needs ExactHundred to equal exactly 100; any other value fails.
                    isCondition = CompareCondition(TrophyGift.DoesntMatter, DataType.ExactHundred,      100, CompareMethod.Equal);
                    tag = "Doesn't Matter";
                    gpg = "ACHIEVEMENT_ID_DOESNT_MATTER";
                    break;
                case TrophyGift.StarDrive:
                    isCondition = CompareCondition(TrophyGift.StarDrive,    DataType.WithOutBoost,       50, CompareMethod.GreaterEqual);
                    tag = "StarDrive";
                    gpg = "ACHIEVEMENT_ID_STAR_DRIVE";
                    break;
                case TrophyGift.LGND:
                    isCondition = CompareCondition(TrophyGift.LGND,         DataType.ScoreInOneGame,     200, CompareMethod.GreaterEqual);
                    tag = "LΞGΞND";
                    gpg = "ACHIEVEMENT_ID_LEGEND";
                    break;
                default:
                    break;
            }

            if (isCondition)
            {
                // Hints and queueing happen only for real unlocks. Lights is never queued, so it
                // gets no unlock animation.
                if (!isIgnoreRecord)
                {
                    TrophyHint.Play(tag);

                    if (trophy != TrophyGift.Lights)
                        trophiesReadyToUnlock.Add(id);
                }
                if (gpg != "NONE" &&
                    GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
                    SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(gpg);
            }
        }
    }
	
	/// <summary>
	/// On success it also sets and saves the trophy flag, so a passing check unlocks the trophy
	/// even when this is called directly.
	/// </summary>
	public static bool CompareCondition(TrophyGift song,DataType type,int compareValue,CompareMethod compareMethod)
	{
		int index = (int)song;
		if(Compare(dataCollector[(int)type],compareValue,compareMethod))
		{
			trophies[index] = 1;
			PlayerPrefs.SetInt(song.ToString(),trophies[index]);
			
			return true;
		}
		else
			return false;
	}
	/// <summary>
	/// Returns whether a relates to b by the given method; any other method value returns false.
	/// </summary>
	public static bool Compare(int a,int b,CompareMethod compareMethod)
	{
		switch (compareMethod) 
		{
			case CompareMethod.Less:
				if (a < b)
					return true;
				else
					return false;
			case CompareMethod.LessEqual:
				if (a <= b)
					return true;
				else
					return false;
			case CompareMethod.Equal:
				if (a == b)
					return true;
				else
					return false;
			case CompareMethod.GreaterEqual:
				if (a >= b)
					return true;
				else
					return false;
			
			case CompareMethod.Greater:
				if (a > b)
					return true;
				else
					return false;
			default:
			return false;
		}
	}
	/// <summary>
	/// Deletes every PlayerPrefs key, including the saved score and the rating and badge state,
	/// then rebuilds the arrays as all zeros.
	/// </summary>
	public static void ClearStorage()
	{
		PlayerPrefs.DeleteAll();
		Initialize();
	}
}
