/*
 * End-to-end tests that play the whole game through Session.Play, which takes a script of commands
 * (seed, wait, tap by name or point, key, swipe, press, focus, resolution, screen, answer),
 * optional saved data as lines like "Score=40" and an optional locale. Each "screen" command adds
 * a dump to Screens, whose first line names the scene and whose second gives the UI panel and its
 * state. Events(prefix) picks out printed lines such as analytics, ads, dialogs, urls, leaderboard
 * and achievements. The Title and QuickGame constants and the Jumps helper build the routes shared
 * by the tests.
 */
using System.Linq;
using System.Text;
using Xunit;

// One test for each job in shared/JOBS.md, played through the example as a player does.
public class JobTests
{
	// Seeded, to the Title (the first song is then Level One, locked; PreviousSong is Lights).
	const string Title = "seed 1\nwait 13\n";
	// Start the shown song's game, end it at once (pause, end), back to the Title.
	const string QuickGame = "tap 540 700\nwait 3\nkey escape\nkey escape\nwait 8\nscreen\n";

	/// <summary>
	/// "2 1.5" gives "key space\nwait 2\nkey space\nwait 1.5\n": one space press before each wait,
	/// so the count of numbers is the count of jumps. The waits must be separated by single spaces.
	/// </summary>
	static string Jumps(string waits)
	{
		StringBuilder commands = new StringBuilder();
		foreach (string wait in waits.Split(' '))
			commands.Append("key space\nwait " + wait + "\n");
		return commands.ToString();
	}

	/// <summary>
	/// Fails unless exactly one GameOver line was printed. The score runs from the end of the
	/// prefix to the first comma, so "analytics: GameOver {Score=40, TotalPlayTime=…" gives 40.
	/// </summary>
	static int GameOverScore(Session s)
	{
		const string prefix = "analytics: GameOver {Score=";
		string line = Assert.Single(s.Events(prefix));
		return int.Parse(line.Substring(prefix.Length, line.IndexOf(',') - prefix.Length));
	}

	[Fact]
	public void StartUpShowsLoadingThenLogoThenTitle()
	{
		// Dumps at 0.5, 4.5 and 13 seconds: the Loading scene with a percentage, the Logo, then
		// the Title with eight Dot(Clone) buttons, one per song.
		Session s = Session.Play("seed 1\nwait 0.5\nscreen\nwait 4\nscreen\nwait 8.5\nscreen\n");

		Assert.Equal("scene Loading", s.Screens[0][0]);
		Assert.Matches(@"^text Loading: Loading… \d+ %$", s.Screens[0].Single(l => l.StartsWith("text Loading")));
		Assert.Equal("scene Logo", s.Screens[1][0]);
		Assert.Equal(new[] { "scene Title", "ui Title 0" }, s.Screens[2].Take(2));
		Assert.Equal(8, s.Screens[2].Count(l => l.StartsWith("button Dot(Clone) ")));
	}

	[Fact]
	public void TitleShowsTopAndLastScoreSongAndTrophyProgress()
	{
		// The saved top score of 40 shows on the Title along with the trophy progress toward 50.
		// One jump in Lights then ends the game, and the Title comes back with last score 1 while
		// the top score stays 40.
		Session s = Session.Play(Title + "screen\ntap PreviousSong\ntap 540 700\nwait 3\nkey space\nwait 10\nscreen\n", "Score=40\n");

		Assert.Contains("text TopScore: 40", s.Screens[0]);
		Assert.Contains("text SongName: Level One", s.Screens[0]);
		Assert.Contains("text TapToStart: Score 50 in one game\\n40 / 50", s.Screens[0]);
		Assert.Equal("scene Title", s.Screens[1][0]);
		Assert.Contains("text TopScore: 40", s.Screens[1]);
		Assert.Contains("text LastScore: 1", s.Screens[1]);
		Assert.Contains("text SongName: Lights", s.Screens[1]);
		Assert.Contains("text TapToStart: Tap To Start", s.Screens[1]);
	}

	[Fact]
	public void ChoosingSongBySwipeDotsButtonsAndLoop()
	{
		// LevelOne=1 unlocks Level One, so NextSong lands on Who You Are, whose trophy counts
		// plays. Swiping right to left moves on to Apocalypse and swiping back returns.
		Session s = Session.Play(Title + "tap NextSong\ntap 540 700\nwait 3\nscreen\n"
			+ "swipe 800 700 200 700\nscreen\nswipe 200 700 800 700\nscreen\npress 8 42\nrelease\nscreen\n"
			+ "tap NextSong\n" + QuickGame + "tap Loop\n" + QuickGame, "LevelOne=1\n");

		Assert.Equal("scene Title", s.Screens[0][0]);
		Assert.Contains("text SongName: Who You Are", s.Screens[0]);
		Assert.Contains("text TapToStart: Play 100 times\\n0 / 100", s.Screens[0]);
		Assert.Contains("text SongName: Apocalypse", s.Screens[1]);
		Assert.Contains("text SongName: Who You Are", s.Screens[2]);
		Assert.Contains("text SongName: Lights", s.Screens[3]);
		Assert.Contains("text SongName: Level One", s.Screens[4]);
		// With Loop shown as on, the Title comes back on the song just played. After Loop is
		// tapped off, the next game's Title shows Lights.
		Assert.Contains("button Loop 540 180 isLoop", s.Screens[4]);
		Assert.Contains("text SongName: Lights", s.Screens[5]);
		Assert.Contains("button Loop 540 180 isNotLoop", s.Screens[5]);
		Assert.Equal(2, s.Events("analytics: GameOver").Count);
	}

	[Fact]
	public void StartingGameOpensTheSongsScene()
	{
		// Level One's game is the scene Game2. Elsewhere Lights opens Game1, Who You Are Game3 and
		// LΞGΞND Game8.
		Session s = Session.Play(Title + "tap 540 700\nwait 3\nscreen\n", "LevelOne=1\n");

		Assert.Equal(new[] { "scene Game2", "ui Play 0" }, s.Screens[0].Take(2));
		Assert.Contains("text Score: 0", s.Screens[0]);
	}

	[Fact]
	public void PlayingJumpAimStompAndScore()
	{
		// Space jumps, and holding space 0.9 seconds later keeps the score at 0 while held.
		// Releasing it scores 1 within 0.2 seconds, and five more jumps 2 seconds apart reach 6
		// with no GameOver yet.
		Session s = Session.Play(Title + "tap PreviousSong\ntap 540 700\nwait 3\n"
			+ "key space\nwait 0.9\nkeydown space\nwait 0.9\nscreen\nkeyup space\nwait 0.2\nscreen\nwait 1.3\n"
			+ Jumps("2 2 2 2 2") + "screen\n");

		// Held in the air in slow motion past the time a plain jump lands, then stomped down.
		Assert.Contains("text Score: 0", s.Screens[0]);
		Assert.Contains("text Score: 1", s.Screens[1]);
		Assert.Equal("scene Game1", s.Screens[2][0]);
		Assert.Contains("text Score: 6", s.Screens[2]);
		Assert.Empty(s.Events("analytics:"));
	}

	[Fact]
	public void HotSpotStartsClimaxThatCarriesPlayerUp()
	{
		// Six jumps 1.8 seconds apart, then 15 seconds of waiting, must give exactly one hot spot
		// in the GameOver line and a score of at least 20.
		Session s = Session.Play(Title + "tap PreviousSong\ntap 540 700\nwait 3\n" + Jumps("1.8 1.8 1.8 1.8 1.8 1.8") + "wait 15\n");

		Assert.Contains("TotalHotSpot=1,", Assert.Single(s.Events("analytics: GameOver")));
		Assert.True(GameOverScore(s) >= 20);
	}

	[Fact]
	public void GameOverByFallingMakesNewTopScore()
	{
		// One jump then a fall ends the first game with "New Record", since 1 beats the stored 0.
		// The quick game after it is logged as interrupted, with TopScore 1 and TotalPlayTime 2.
		Session s = Session.Play(Title + "tap PreviousSong\ntap 540 700\nwait 3\nkey space\nwait 1.5\nscreen\nwait 12\n" + QuickGame);

		Assert.Contains("text HintLineTwo: New Record", s.Screens[0]);
		Assert.Equal(new[]
		{
			"analytics: GameOver {Score=1, TotalPlayTime=1, TotalHotSpot=0, TopScore=0, IsInterrupt=False}",
			"analytics: GameOver {Score=0, TotalPlayTime=2, TotalHotSpot=0, TopScore=1, IsInterrupt=True}",
		}, s.Events("analytics:"));
		Assert.Equal("scene Title", s.Screens[1][0]);
		Assert.Contains("text TopScore: 1", s.Screens[1]);
	}

	[Fact]
	public void PauseByButtonEscapeOrFocusThenResumeOrEnd()
	{
		// The pause button opens the pause state (ui Play 1), and the score stays 1 over 10 paused
		// seconds. Tapping the filter resumes. Losing and regaining focus leaves the game paused,
		// as does escape; a second escape ends the game.
		Session s = Session.Play(Title + "tap PreviousSong\ntap 540 700\nwait 3\nkey space\nwait 2\n"
			+ "tap GamePlayPauseButton\nwait 10\nscreen\ntap GamePlayPauseFilter\nwait 1\nscreen\n"
			+ "focus off\nwait 1\nfocus on\nwait 1\nscreen\ntap GamePlayPauseFilter\nwait 1\n"
			+ "key escape\nwait 1\nscreen\nkey escape\nwait 8\n"
			+ "tap 540 700\nwait 3\nkey escape\ntap GamePlayBackButton\nwait 4\nscreen\n");

		// Both GameOver lines are interrupts: the second game is ended with the back button while
		// paused.
		Assert.Equal(new[] { "scene Game1", "ui Play 1" }, s.Screens[0].Take(2));
		Assert.Contains("text Score: 1", s.Screens[0]);
		Assert.Equal("ui Play 0", s.Screens[1][1]);
		Assert.Equal("ui Play 1", s.Screens[2][1]);
		Assert.Equal("ui Play 1", s.Screens[3][1]);
		Assert.Equal(new[]
		{
			"analytics: GameOver {Score=1, TotalPlayTime=1, TotalHotSpot=0, TopScore=0, IsInterrupt=True}",
			"analytics: GameOver {Score=0, TotalPlayTime=2, TotalHotSpot=0, TopScore=1, IsInterrupt=True}",
		}, s.Events("analytics:"));
		Assert.Equal("scene Title", s.Screens[4][0]);
	}

	[Fact]
	public void TrophyUnlocksSongWithHintAnimationAndAchievement()
	{
		// TotalPlayTimes=99 means the one game played here is the 100th, which unlocks Who You
		// Are. The first TrophyButton reports no achievements and the second reports the new one.
		Session s = Session.Play(Title + "tap TrophyButton\ntap PreviousSong\ntap 540 700\nwait 3\nscreen\nkey escape\nkey escape\n"
			+ "wait 3\nscreen\nwait 5\nscreen\ntap TrophyButton\ntap 540 700\nwait 3\nscreen\n", "TotalPlayTimes=99\n");

		Assert.Equal(new[] { "achievements: none", "achievements: ACHIEVEMENT_ID_WHO_YOU_ARE" }, s.Events("achievements:"));
		Assert.Contains("text HintLineOne: Theme Unlocked", s.Screens[0]);
		Assert.Contains("text HintLineTwo: Who You Are", s.Screens[0]);
		Assert.Contains("text SongName: Who You Are", s.Screens[1]);
		// Right after the unlock the Title still shows the trophy task; a few seconds later it
		// shows Tap To Start.
		Assert.Contains("text TapToStart: Play 100 times", s.Screens[1]);
		Assert.Contains("text TapToStart: Tap To Start", s.Screens[2]);
		Assert.Equal("scene Game3", s.Screens[3][0]);
	}

	[Fact]
	public void EpicBadgeScreenOnceAndNoAds()
	{
		// With Score=300 and IsGetBadge=1 the game shows the badge panel at start. Its Title then
		// shows EPIC with the pro Ads button, and across three later games no Title opens a panel
		// and no ad is shown.
		Session s = Session.Play("seed 1\nwait 15\nscreen\ntap 540 700\nwait 1\nscreen\ntap AdsButton\nwait 1\nscreen\ntap EpicBackButton\nwait 1\n"
			+ "tap PreviousSong\n" + QuickGame + QuickGame + QuickGame, "Score=300\nIsGetBadge=1\n");

		Assert.Equal("ui BadgeGet 0", s.Screens[0][1]);
		Assert.Equal("ui Title 0", s.Screens[1][1]);
		Assert.Contains("text CDtext: EPIC", s.Screens[1]);
		Assert.Contains("button AdsButton 108 1770 pro", s.Screens[1]);
		Assert.Equal("ui Title 4", s.Screens[2][1]);
		Assert.All(s.Screens.Skip(3), screen => Assert.Equal("ui Title 0", screen[1]));
		Assert.Equal(3, s.Events("analytics: GameOver").Count);
		Assert.Empty(s.Events("ad:"));
	}

	[Fact]
	public void OptionsOpenMuteAndClose()
	{
		// The three mute buttons toggle independently. After Music is tapped back and the options
		// are closed and reopened, Music is unmuted and SFX is still muted.
		Session s = Session.Play(Title + "tap TitleOption\nwait 0.5\nscreen\ntap MusicButton\ntap SfxButton\ntap VoiceButton\nwait 0.5\nscreen\n"
			+ "tap MusicButton\ntap TitleUIBackButton\nwait 0.5\nscreen\ntap TitleOption\nwait 0.5\nscreen\n");

		Assert.Equal("ui Title 1", s.Screens[0][1]);
		Assert.Contains("button MusicButton 216 1446 notMuted", s.Screens[0]);
		Assert.Contains("button MusicButton 216 1446 muted", s.Screens[1]);
		Assert.Contains("button SfxButton 540 1446 muted", s.Screens[1]);
		Assert.Contains("button VoiceButton 864 1446 muted", s.Screens[1]);
		Assert.Equal("ui Title 0", s.Screens[2][1]);
		Assert.Contains("button MusicButton 216 1446 notMuted", s.Screens[3]);
		Assert.Contains("button SfxButton 540 1446 muted", s.Screens[3]);
	}

	[Fact]
	public void DeleteDataAsksThenClearsOrGoesBack()
	{
		// Delete asks first (ui Title 2), and No goes back to options. Yes clears the saved data:
		// the top score of 40 becomes 0, and Who You Are's play count starts again at 0 instead of
		// 7.
		Session s = Session.Play(Title + "tap TitleOption\ntap DeleteDataButton\nwait 0.5\nscreen\ntap DeleteDataNotCheckButton\nwait 0.5\nscreen\n"
			+ "tap DeleteDataButton\ntap DeleteDataCheckButton\nwait 5\nscreen\ntap NextSong\nscreen\n", "Score=40\nTotalPlayTimes=7\n");

		Assert.Equal("ui Title 2", s.Screens[0][1]);
		Assert.Contains("text TopScore: 40", s.Screens[0]);
		Assert.Equal("ui Title 1", s.Screens[1][1]);
		Assert.Equal("ui Title 0", s.Screens[2][1]);
		Assert.Contains("text TopScore: 0", s.Screens[2]);
		Assert.Contains("text TapToStart: Play 100 times\\n0 / 100", s.Screens[3]);
	}

	[Fact]
	public void UnlockAllByCheatButtonAndZKey()
	{
		// Each song's unlock plays on the reloaded Title, the last one LΞGΞND's.
		Session button = Session.Play(Title + "tap TitleOption\ntap CheatButton\nwait 1\nscreen\nwait 34\nscreen\n");
		// The cheat button and the z key both unlock every song. About 35 seconds later the Title
		// offers LΞGΞND, and tapping it opens Game8.
		Session key = Session.Play(Title + "key z\nwait 35\nscreen\ntap 540 700\nwait 3\nscreen\n");

		Assert.Contains("text HintLineTwo: LΞGΞND", button.Screens[0]);
		Assert.Equal("ui Title 0", button.Screens[1][1]);
		Assert.Contains("text SongName: LΞGΞND", button.Screens[1]);
		Assert.Contains("text TapToStart: Tap To Start", button.Screens[1]);
		Assert.Contains("text TapToStart: Tap To Start", key.Screens[0]);
		Assert.Equal("scene Game8", key.Screens[1][0]);
	}

	[Fact]
	public void AdsCountdownShowsAdOnFourthTitle()
	{
		// Lights' Title shows 3, and the Ads button opens panel 3 here, not the EPIC panel 4. Each
		// return to the Title counts down 2 and 1, then the fourth Title shows 4 and prints the
		// only ad, after the last "1" line.
		Session s = Session.Play(Title + "tap PreviousSong\nscreen\ntap AdsButton\nwait 0.5\nscreen\ntap TitleUIBackButton\nwait 0.5\n"
			+ QuickGame + QuickGame + QuickGame);

		Assert.Contains("text CDtext: 3", s.Screens[0]);
		Assert.Equal("ui Title 3", s.Screens[1][1]);
		Assert.Contains("text CDtext: 2", s.Screens[2]);
		Assert.Contains("text CDtext: 1", s.Screens[3]);
		Assert.Contains("text CDtext: 4", s.Screens[4]);
		Assert.Equal("ad: shown", Assert.Single(s.Events("ad:")));
		Assert.True(s.Lines.IndexOf("ad: shown") > s.Lines.LastIndexOf("text CDtext: 1"));
	}

	[Fact]
	public void RatingFromButtonAndAfterTopScoreOf75()
	{
		// From options, Rate shows the dialog, and answering rated opens the store page and logs
		// rate=yes.
		Session button = Session.Play(Title + "tap TitleOption\ntap RateButton\nanswer rated\n");
		// Jump timings found by searching: 80 points with two hot spots, a new top score.
		Session prompt = Session.Play(Title + "tap PreviousSong\ntap 540 700\nwait 3\n"
			+ Jumps("1.5 1.5 1.5 1.5 1.5 1.5 1.5 1.5 1.5 3.5 2.3 1.5 1.5 1.5 1.5 1.5 1.5 1.5 1.5 1.5 1.6 3.5 2.0 1.5 1.6 1.7 "
			+ "1.5 1.5 1.5 1.5 1.5 1.6 1.7 1.5 1.5 1.5 1.5 1.6 1.5 1.5 1.5 1.5 1.5 1.5") + "wait 15\nanswer remind\n");

		Assert.Equal(new[]
		{
			"dialog: Like this game? | Rate to support us!",
			"url: market://details?id=com.SolsaTor.BeatStomperAndroid",
			"analytics: RateApp {rate=yes}",
		}, button.Lines);
		Assert.True(GameOverScore(prompt) >= 75);
		// The prompt run prints only three lines; the one skipped is its single GameOver line, and
		// "remind" logs rate=wait.
		Assert.Equal(new[] { "dialog: Like this game? | Rate to support us!", "analytics: RateApp {rate=wait}" }, prompt.Lines.Skip(1));
	}

	[Fact]
	public void LeaderboardAndAchievementsButtons()
	{
		// A new top score of 2 in Lights between two taps, then a worse game.
		Session s = Session.Play(Title + "tap HighScoreButton\ntap PreviousSong\ntap 540 700\nwait 3\n" + Jumps("1.5 1.5")
			+ "wait 12\ntap HighScoreButton\n" + QuickGame + "tap HighScoreButton\ntap TrophyButton\n");

		// Before any game the leaderboard has no score; after the new top score of 2 it shows 2,
		// and a worse game leaves it at 2.
		Assert.Equal(new[]
		{
			"leaderboard: LEADERBOARD_ID_PLACEHOLDER none",
			"leaderboard: LEADERBOARD_ID_PLACEHOLDER 2",
			"leaderboard: LEADERBOARD_ID_PLACEHOLDER 2",
		}, s.Events("leaderboard:"));
		Assert.Equal("achievements: none", Assert.Single(s.Events("achievements:")));
	}

	[Fact]
	public void CreditsSlideLinkBackAndEscape()
	{
		// Three taps at the same point between swipes open exactly one link. The Credits back
		// button and escape both return to the Title home.
		Session s = Session.Play(Title + "tap TitleOption\ntap CreditsButton\nwait 3\nscreen\ntap 540 780\nswipe 900 960 100 960\nwait 1\ntap 540 780\n"
			+ "swipe 100 960 900 960\nwait 1\ntap 540 780\ntap CreditsBackButton\nwait 3\nscreen\n"
			+ "tap TitleOption\ntap CreditsButton\nwait 3\nkey escape\nwait 3\nscreen\n");

		Assert.Equal(new[] { "scene Credits", "ui Credits 0" }, s.Screens[0].Take(2));
		Assert.Contains("text Thanks: Thanks for playing!", s.Screens[0]);
		Assert.StartsWith("url: https://", Assert.Single(s.Events("url:")));
		Assert.Equal(new[] { "scene Title", "ui Title 0" }, s.Screens[1].Take(2));
		Assert.Equal(new[] { "scene Title", "ui Title 0" }, s.Screens[2].Take(2));
	}

	[Fact]
	public void LeavingAsksOnHomeEscapeElsewhereGoesHome()
	{
		// Escape on the Title home asks to leave and "no" stays. In options, escape just goes
		// home. Asking again and answering yes prints "quit", and the final screen command makes
		// no dump.
		Session s = Session.Play(Title + "key escape\nanswer no\nwait 1\nscreen\ntap TitleOption\nscreen\nkey escape\nscreen\nkey escape\nanswer yes\nscreen\n");

		Assert.Equal(2, s.Events("dialog: Leave Game? | ").Count);
		Assert.Equal("ui Title 0", s.Screens[0][1]);
		Assert.Equal("ui Title 1", s.Screens[1][1]);
		Assert.Equal("ui Title 0", s.Screens[2][1]);
		Assert.Equal(3, s.Screens.Count);
		Assert.Equal("quit", s.Lines[^1]);
	}

	[Fact]
	public void LanguagesArabicFixedEnglishOtherwise()
	{
		// The third argument is the locale. "ar" gives the Arabic texts for the Title, the
		// game-over hint and the credits, while a French locale falls back to English.
		Session arabic = Session.Play(Title + "tap PreviousSong\nwait 0.5\nscreen\ntap 540 700\nwait 3\nkey space\nwait 1.5\nscreen\n"
			+ "key escape\nkey escape\nwait 10\ntap TitleOption\ntap CreditsButton\nwait 3\nscreen\n", null, "ar");
		Session french = Session.Play(Title + "screen\n", null, "fr_FR.UTF-8");

		Assert.Contains("text TapToStart: ءدبلل رقنا", arabic.Screens[0]);
		Assert.Contains("text HintLineTwo: ديدج يسايق مقر", arabic.Screens[1]);
		Assert.Contains("text Thanks: !بعللا ىلع ارًكش", arabic.Screens[2]);
		Assert.Contains("text TapToStart: Score 50 in one game\\n0 / 50", french.Screens[0]);
	}

	[Fact]
	public void ScreenShapesNarrowWideViewAndKeepButtonsAtEdges()
	{
		// At 1080 by 1080 the view is centred with 0.125 margins on both sides (0.125 + 0.75 +
		// 0.125 = 1), yet the Ads, Trophy and pause buttons sit near the edges of the whole
		// screen. Back at 1080 by 1920 the view fills the screen.
		Session s = Session.Play("seed 1\nresolution 1080 1080\nwait 13\ntap PreviousSong\nwait 0.5\nscreen\ntap 540 350\nwait 3\nscreen\n"
			+ "resolution 1080 1920\nwait 0.5\nscreen\n");

		Assert.Contains("view 0.125 0 0.75 1", s.Screens[0]);
		Assert.Contains("button AdsButton 61 996 ads", s.Screens[0]);
		Assert.Contains("button TrophyButton 995 218 achievements", s.Screens[0]);
		Assert.Equal(new[] { "scene Game1", "ui Play 0", "view 0.125 0 0.75 1" }, s.Screens[1].Take(3));
		Assert.Contains("button GamePlayPauseButton 1019 996", s.Screens[1]);
		Assert.Contains("view 0 0 1 1", s.Screens[2]);
	}
}
