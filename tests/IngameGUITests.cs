/*
 * Each test drives ingameGUI through Host: it loads a level, advances time, sets the flags that
 * stand for game events, and runs frames. Clicks are placed from the rectangles the previous frame
 * drew. Assertions then read global state: the drawn list, the time scale, PlayerPrefs, the
 * reported scores and the ad counters. Because all of this state is static, tests run one at a
 * time and each one starts from a reset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Prime31;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a level as example/ does and drives the real ingameGUI through Start and OnGUI.
public class IngameGUITests
{
	/// <summary>
	/// Static state lives on from one test to the next, so every counter, store and setting is
	/// reset here before each test.
	/// </summary>
	public IngameGUITests()
	{
		GameVars.isLoggedIn = false;
		GameVars.timesFailed = 0;
		PlayerPrefs.DeleteAll();
		Social.scores.Clear();
		Social.progress.Clear();
		Advertisement.shown = 0;
		Advertisement.nextResult = ShowResult.Finished;
		AdMobAndroid.ready = false;
		AdMobAndroid.requests = AdMobAndroid.shown = 0;
		Screen.width = 1280;
		Screen.height = 720;
		Time.timeScale = 1;
	}

	static bool Drawn(string text) => GUI.drawn.Any(d => d.text == text);
	static bool Muted() => ((AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource))).mute;

	static void Click(string button)
	{
		// The button's rectangle is taken from the last frame's drawing, and its centre is clicked
		// in screen pixels; the next frame's OnGUI hits it again and acts on it.
		Rect r = GUI.drawn.First(d => d.kind == "button" && d.text == button).rect;
		GUI.click = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
		Host.Frame();
	}

	/// <summary>
	/// A load resets timeSinceLevelLoad to 0, so Advance sets the level's clock to exactly seconds
	/// before the frame draws.
	/// </summary>
	static void Play(string level, float seconds)
	{
		Host.Load(level);
		Time.Advance(seconds);
		Host.Frame();
	}

	[Fact]
	public void StartTakesLeaderboardIdAndRestoresTheLevel()
	{
		GameVars.isLoggedIn = true;
		Time.timeScale = 0; // as the fail panel leaves it
		Host.Load("Level 7");
		Assert.Equal("LEADERBOARD_ID_LEVEL_7", Host.gui.leaderBoardID);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Muted());
		Assert.True(AdMobAndroid.isInterstitialReady());
	}

	[Fact]
	public void StartSignedOutKeepsTheIdAndRequestsNoSecondInterstitial()
	{
		Host.Load("Level 7");
		Host.Load("Level 8");
		// Signed out, no ID is taken; after two loads only one interstitial has been requested.
		Assert.Null(Host.gui.leaderBoardID);
		Assert.Equal(1, AdMobAndroid.requests);
	}

	[Theory]
	[InlineData("Level 1", "Welcome to Farm Truck 3D: Milk!", 0, null)]
	[InlineData("Level 2", "You have to understand the meaning", 20, "(15)")]
	[InlineData("Level 3", "Reverse the trailer into the parking spot!", 10, "(5)")]
	[InlineData("Level 5", "Make a wide turn, so you can reverse into", 15, "(10)")]
	[InlineData("Level 7", "Reverse your truck underneath the shed :)", 0, null)]
	[InlineData("Level 10", "Reverse the trailer into the parking spot!", 10, "(5)")]
	[InlineData("Level 14", "The easiest way to finish this level is to", 15, "(10)")]
	[InlineData("Level 15", "Welcome to the last level of Farm Truck 3D", 10, "(5)")]
	public void HintsCountDownUntilTheirTimeOrTheTrailer(string level, string hint, float seconds, string countdown)
	{
		// At 4.6 s the countdown reads the hint's time minus the elapsed time, rounded: 20 − 4.6 =
		// 15.4 gives "(15)", and 10 − 4.6 = 5.4 gives "(5)".
		Play(level, 4.6f);
		Assert.True(Drawn(hint));
		if (countdown != null) Assert.True(Drawn(countdown));
		// This moves the clock to seconds + 0.5 s, past the hint's time. When seconds is 0 the
		// step is negative and the clock goes back to 0.5 s, yet the hint must still be drawn.
		Time.Advance(seconds - 4.6f + 0.5f);
		Host.Frame();
		Assert.Equal(seconds == 0, Drawn(hint));
		Host.gui.trailer.isAttached = true;
		Host.Frame();
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void NoHintOnOtherLevels()
	{
		Play("Level 4", 1);
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void LayoutAndClicksScaleToTheScreen()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		Host.Load("Level 3");
		Host.gui.hittedSomething = true;
		Host.Frame();
		Rect refresh = GUI.drawn.First(d => d.text == "refreshBtn").rect;
		// At 1920x1080 the position scales by 1.5 (608 → 912, 410 → 615), while the size stays at
		// 60 pixels.
		Assert.Equal((912f, 615f, 60f, 60f), (refresh.x, refresh.y, refresh.width, refresh.height));
		GUI.click = new Vector3(608 + 20, 410 + 20, 0); // where it stands in the 1280x720 layout
		// A click at the unscaled spot misses the button, so no load happens.
		Assert.False(Host.Frame());
		Click("refreshBtn");
		Assert.False(Host.gui.hittedSomething);
		Assert.Equal("Level 3", Application.loadedLevelName);
	}

	[Fact]
	public void FailPanelShowsAnAdOnEveryThirdFailure()
	{
		Host.Load("Level 3");
		// Ads appear on the third failure and not on the fourth, and the counter ends at 1, so it
		// starts again after an ad.
		foreach (int ads in new[] { 0, 0, 1, 1 })
		{
			Host.gui.outOfTime = true;
			Host.Frame();
			Host.Frame();
			Assert.Equal(ads, Advertisement.shown);
			Assert.Equal(0, Time.timeScale);
			Assert.True(Muted());
			Click("refreshBtn");
			Assert.Equal(1, Time.timeScale);
		}
		Assert.Equal(1, GameVars.timesFailed);
	}

	[Theory]
	[InlineData("overviewBtn", ShowResult.Finished, "mainMenu")]
	[InlineData("refreshBtn", ShowResult.Finished, "Level 3")]
	[InlineData("skipLvlBtn", ShowResult.Finished, "Level 4")]
	[InlineData("skipLvlBtn", ShowResult.Skipped, null)]
	public void FailPanelButtons(string button, ShowResult video, string loads)
	{
		Advertisement.nextResult = video;
		Host.Load("Level 3");
		Host.gui.hittedSomething = true;
		Host.Frame();
		Click(button);
		// After a load, Host.gui is the new level's script, or null on mainMenu, so its flag reads
		// false.
		Assert.Equal(loads != null, Host.gui == null || !Host.gui.hittedSomething);
		Assert.Equal(loads ?? "Level 3", Application.loadedLevelName);
		Assert.Equal(loads == null ? 0 : 1, Time.timeScale);
		Assert.Equal(loads == "Level 4" ? 1 : 0, PlayerPrefs.GetInt("Level 4"));
	}

	[Theory]
	[InlineData("overviewBtn", "mainMenu")]
	[InlineData("refreshBtn", "Level 5")]
	public void PausePanelButtons(string button, string loads)
	{
		Host.Load("Level 5");
		Host.gui.pauze = true;
		Host.Frame();
		Assert.True(Drawn("PAUSED"));
		Assert.True(Muted());
		Click(button);
		Assert.Equal(loads, Application.loadedLevelName);
		Assert.True(Host.gui == null || !Host.gui.pauze);
	}

	[Fact]
	public void WinPanelKeepsTheBestTimeAndUnlocksTheNextLevel()
	{
		// The best time keeps the whole seconds: 42.3 stores 42, 37.8 lowers it to 37, and 50
		// leaves 37.
		foreach (var (seconds, best) in new[] { (42.3f, 42), (37.8f, 37), (50f, 37) })
		{
			Play("Level 3", seconds);
			Host.gui.parked = true;
			Host.Frame();
			// This interstitial becomes ready while the win panel shows, and it counts toward the
			// three shown.
			AdMobAndroid.requestInterstitial("late"); // one that loads while the panel shows
			Host.Frame();
			Assert.True(Drawn("Best time: " + best + " seconds!"));
			Assert.Equal(0, Host.gui.parkingLot.timeScale);
		}
		Assert.Equal(37, PlayerPrefs.GetInt("Level 3 time"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 4"));
		Assert.Equal(3, AdMobAndroid.shown);
		Assert.Empty(Social.scores);
		Assert.Empty(Social.progress);
	}

	[Theory]
	[InlineData("overviewBtn", "mainMenu")]
	[InlineData("refreshBtn", "Level 14")]
	[InlineData("nextLvlBtn", "Level 15")]
	public void WinPanelButtons(string button, string loads)
	{
		Host.Load("Level 14");
		// The reference is kept because the load replaces Host.gui; the old parking spot's scale
		// must be back at 1.
		Parkingspace parkingLot = Host.gui.parkingLot;
		Host.gui.parked = true;
		Host.Frame();
		Click(button);
		Assert.Equal(loads, Application.loadedLevelName);
		Assert.Equal(1, parkingLot.timeScale);
	}

	[Theory]
	[InlineData("Level 1", "ACHIEVEMENT_ID_LEVEL_1")]
	[InlineData("Level 3", "ACHIEVEMENT_ID_LEVEL_3")]
	[InlineData("Level 5", "ACHIEVEMENT_ID_LEVEL_5")]
	[InlineData("Level 13", "ACHIEVEMENT_ID_LEVEL_13")]
	[InlineData("Level 15", "ACHIEVEMENT_ID_LEVEL_15")]
	[InlineData("Level 14", null)]
	public void SignedInWinReportsTheBestTimeAndAchievement(string level, string achievement)
	{
		GameVars.isLoggedIn = true;
		// The stored best of 30 beats this run's 42.3 s, so 30 is the score reported.
		PlayerPrefs.SetInt(level + " time", 30);
		Play(level, 42.3f);
		Host.gui.parked = true;
		Host.Frame();
		Assert.Equal(30, Social.scores["LEADERBOARD_ID_" + level.ToUpper().Replace(' ', '_')]);
		Assert.Equal(achievement == null ? new string[0] : new[] { achievement }, Social.progress.Keys);
		if (achievement != null) Assert.Equal(100, Social.progress[achievement]);
	}
}
