// Stand-in for the Android Native plugin's GooglePlayManager (the plugin can't be had here): keeps
// the best score submitted to each leaderboard and the achievements unlocked, and prints them
// where the service would show its screens: "leaderboard: <id> <score|none>" and
// "achievements: a, b" (or "achievements: none").
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	readonly List<string> achievements = new List<string>();

	public void SubmitScore(string leaderboardName, long score) { Keep(leaderboardName, score); }

	public void SubmitScoreById(string leaderboardId, long score) { Keep(leaderboardId, score); }

	public void UnlockAchievementById(string achievementId) {
		if (!achievements.Contains(achievementId)) achievements.Add(achievementId);
	}

	public void ShowLeaderBoardById(string leaderboardId) {
		Host.Print("leaderboard: " + leaderboardId + " " + (scores.TryGetValue(leaderboardId, out long best) ? best.ToString() : "none"));
	}

	public void ShowAchievementsUI() {
		Host.Print("achievements: " + (achievements.Count > 0 ? string.Join(", ", achievements) : "none"));
	}

	void Keep(string board, long score) {
		if (!scores.TryGetValue(board, out long best) || score > best) scores[board] = score;
	}
}
