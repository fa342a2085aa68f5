// Tests the info, Google Play and exit dialogs and the rules of sign-in, achievements, ads and the rate prompt.
using System;
using System.Linq;
using BralaDor.Controllers;
using BralaDor.UI;
using BralaDor.Utils;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// Sets the static refusal flag before Boot so that the sign-in tried during start-up fails.
	/// The flag is static, so later tries in the same test are refused too until a test sets it
	/// back to false.
	/// </summary>
	void BootRefused()
	{
		PlayGamesPlatform.RefuseSignIn = true;
		Boot();
	}

	/// <summary>
	/// Keeps only log lines of the form "Achievement &lt;id&gt; is unlocked" and takes the second
	/// space-separated word. For example, "Achievement SCORE_ACHIEVEMENT_ID_0 is unlocked" yields
	/// SCORE_ACHIEVEMENT_ID_0. The result keeps log order, so Assert.Equal against it also checks
	/// the order of unlocking.
	/// </summary>
	static string[] Unlocked()
	{
		return EngineHost.Log.Where(line => line.StartsWith("Achievement ") && line.EndsWith(" is unlocked"))
			.Select(line => line.Split(' ')[1]).ToArray();
	}

	[Fact]
	public void InfoOpensSiteAndStorePage()
	{
		Do("tap Escape", "click ButtonInfo", "click ButtonSite", "click ButtonStore");
		Assert.True(Logged("OpenURL: https://example.com/"));
		Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details?id=com.example.game"));
		Do("click ButtonInfoOk");
		Assert.False(Gui("DialogInfo").activeSelf);
		Assert.Equal(GameState.Menu, State);
	}

	[Fact]
	public void GooglePlayShowsPagesWhenSignedIn()
	{
		Do("tap Escape", "click ButtonGooglePlay");
		// After a normal boot the player is already signed in, so Connect must be disabled.
		Assert.False(Find("ButtonConnect").GetComponent<Button>().interactable);
		Do("click ButtonAchievements", "click ButtonLeaderboards");
		Assert.True(Logged("Play Games: Achievements page shown"));
		Assert.True(Logged("Play Games: Leaderboards page shown"));
		// No toast at all means the "not connected" warning was never raised while the pages
		// opened.
		Assert.False(Logged("Toast:"));
	}

	[Fact]
	public void RefusedSignInToastsAndConnectTriesAgain()
	{
		BootRefused();
		// The failed start-up attempt must raise this toast by itself, before any button is
		// pressed.
		Assert.True(Logged("Toast: Can not connect to Google Play Game Services"));
		Do("tap Escape", "click ButtonGooglePlay", "click ButtonAchievements");
		Assert.True(Logged("Toast: Not connected yet. Please wait or click the Connect button."));
		// While signed out the page request is blocked, and only the toast appears.
		Assert.False(Logged("Achievements page shown"));
		// The flag is cleared before Connect, so this retry succeeds; Connect must then be
		// disabled again and the pages must open.
		PlayGamesPlatform.RefuseSignIn = false;
		Do("click ButtonConnect");
		Assert.True(Logged("Toast: Connecting. Please wait."));
		Assert.True(Logged("GPGS connected"));
		Assert.False(Find("ButtonConnect").GetComponent<Button>().interactable);
		Do("click ButtonAchievements");
		Assert.True(Logged("Achievements page shown"));
	}

	[Fact]
	public void QuitAsksForRatingWhenDueElseShowsAdThenEnds()
	{
		// On a first run the rate prompt is due, so confirming exit shows DialogRate instead of an
		// ad.
		Do("tap Escape", "click ButtonExit", "click ButtonExitOk");
		Assert.True(Gui("DialogRate").activeSelf);
		// "Later" sets the next ask to three days after today's date. Waiting a little over one
		// second lets the delayed quit go through.
		Do("click ButtonRateLater", "wait 1.1");
		Assert.True(EngineHost.QuitRequested);
		Assert.False(Logged("Ads: Interstitial shown"));
		Assert.Equal(DateTime.Now.Date.AddDays(3), GameSettingsController.s_Instance.GetNextRateDate());

		// The second Boot reads the rate date stored above, which is now in the future. Exit
		// therefore shows the interstitial, and the quit comes only after about a second.
		Boot();
		Do("tap Escape", "click ButtonExit", "click ButtonExitOk");
		Assert.False(Gui("DialogRate").activeSelf);
		Assert.True(Logged("Ads: Interstitial shown"));
		Assert.False(EngineHost.QuitRequested);
		Do("wait 1.1");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void RateAnswersStoreNextDateAndFinishOnce()
	{
		// Drives the dialog directly with a counting callback, to show that a second answer does
		// not call finish again.
		DialogRate rate = Gui("DialogRate").GetComponent<DialogRate>();
		int finished = 0;
		rate.Init(() => finished++);
		rate.Rate();
		Assert.Equal(1, finished);
		// Rate pushes the next ask 3650 days ahead and opens the store page.
		Assert.Equal(DateTime.Now.Date.AddDays(3650), GameSettingsController.s_Instance.GetNextRateDate());
		Assert.True(Logged("OpenURL: https://play.google.com/store/apps/details?id=com.example.game"));
		// No still overwrites the date with 30 days ahead, but finished stays at 1.
		rate.No();
		Assert.Equal(1, finished);
		Assert.Equal(DateTime.Now.Date.AddDays(30), GameSettingsController.s_Instance.GetNextRateDate());
	}

	[Fact]
	public void AdsShowFullScreenOnlyWhenDueOrAsked()
	{
		// Trace of the counter: at 0 and at 2 increments nothing shows, at 3 one ad shows, and at
		// 4 none shows. Passing false on the last call shows an ad whatever the counter is. The
		// callback runs on all five calls, so done ends at 5.
		AdsController ads = AdsController.s_Instance;
		int done = 0;
		ads.ShowFullScreen(AdsType.Interstitial, true, () => done++);
		ads.LevelCounterInc();
		ads.LevelCounterInc();
		ads.ShowFullScreen(AdsType.Interstitial, true, () => done++);
		Assert.Equal(0, Count("Ads: Interstitial shown"));
		ads.LevelCounterInc();
		ads.ShowFullScreen(AdsType.Interstitial, true, () => done++);
		Assert.Equal(1, Count("Ads: Interstitial shown"));
		ads.LevelCounterInc();
		ads.ShowFullScreen(AdsType.Interstitial, true, () => done++);
		Assert.Equal(1, Count("Ads: Interstitial shown"));
		ads.ShowFullScreen(AdsType.Interstitial, false, () => done++);
		Assert.Equal(2, Count("Ads: Interstitial shown"));
		Assert.Equal(5, done);
	}

	[Fact]
	public void UpdateAllUnlocksTiersAndRanks()
	{
		// First pass: stars 3 of 3 with 3 bullets and 2 aims unlocks two tiers each of level,
		// sniper and nimble. The stored score of 30000 gives three score tiers and is posted to
		// both leaderboards.
		GameResultsController results = GameResultsController.s_Instance;
		results.AddLevelResults(0, 0, new LevelResults { score = 30000, stars = 3, totalStars = 3, targets = 5, totalTargets = 5 });
		LevelResults level = new LevelResults { stars = 3, totalStars = 3, bullets = 3, aims = 2, time = 12, totalTime = 100, targets = 4, totalTargets = 5 };
		GPGSController.s_Instance.UpdateAll(level);
		Assert.Equal(new[] { "LEVEL_ACHIEVEMENT_ID_0", "LEVEL_ACHIEVEMENT_ID_1", "SNIPER_ACHIEVEMENT_ID_0", "SNIPER_ACHIEVEMENT_ID_1",
			"NIMBLE_ACHIEVEMENT_ID_0", "NIMBLE_ACHIEVEMENT_ID_1", "SCORE_ACHIEVEMENT_ID_0", "SCORE_ACHIEVEMENT_ID_1", "SCORE_ACHIEVEMENT_ID_2" }, Unlocked());
		Assert.True(Logged("Update leaderboard GAME_LEADERBOARD_ID - Лучший в игре to 30000"));
		Assert.True(Logged("Update leaderboard LOCATION_LEADERBOARD_ID_0 - Лучший в локации 0 to 30000"));

		// The log is cleared so that Unlocked sees only the second pass. Location 0 now has two
		// levels and location 1 has one. With stars lowered to 2 and targets raised to 5,
		// LEVEL_ACHIEVEMENT_ID_1 and the sniper and nimble tiers are not unlocked. The score tiers
		// are reported again, and three location tiers are added.
		EngineHost.Log.Clear();
		results.AddLevelResults(0, 1, new LevelResults { stars = 3, totalStars = 3, targets = 2, totalTargets = 2 });
		results.AddLevelResults(1, 0, new LevelResults());
		level.stars = 2;
		level.targets = 5;
		GPGSController.s_Instance.UpdateAll(level);
		Assert.Equal(new[] { "LEVEL_ACHIEVEMENT_ID_0", "SCORE_ACHIEVEMENT_ID_0", "SCORE_ACHIEVEMENT_ID_1", "SCORE_ACHIEVEMENT_ID_2",
			"LOCATION_ACHIEVEMENT_ID_0_0", "LOCATION_ACHIEVEMENT_ID_0_1", "LOCATION_ACHIEVEMENT_ID_0_2" }, Unlocked());
	}

	[Fact]
	public void UpdateAllReportsNothingWhenNotSignedIn()
	{
		BootRefused();
		// Even results that would reach every tier report no achievement and no leaderboard when
		// sign-in was refused.
		GPGSController.s_Instance.UpdateAll(new LevelResults { stars = 3, totalStars = 3, bullets = 1, aims = 1, score = 100000 });
		Assert.Empty(Unlocked());
		Assert.False(Logged("Play Games: achievement"));
		Assert.False(Logged("leaderboard"));
	}

	[Fact]
	public void FailedSignInIsRetriedAfterReconnectTimeOutsideGame()
	{
		BootRefused();
		// Counts the tries after start-up settles. The next retry must not come within about 4.6
		// s, but must come by about 5.2 s. Each failed try raises its own toast.
		Do("wait 0.1");
		int tries = Count("sign-in refused");
		Do("wait 4.5");
		Assert.Equal(tries, Count("sign-in refused"));
		Do("wait 0.6");
		Assert.Equal(tries + 1, Count("sign-in refused"));
		Assert.True(Count("Toast: Can not connect") >= tries + 1);

		// While a level is being played, no retry happens even after 6 s. Escape leaves play, and
		// the retry then follows within 5.1 s.
		PlayLevel();
		tries = Count("sign-in refused");
		Do("wait 6");
		Assert.Equal(tries, Count("sign-in refused"));
		Do("tap Escape", "wait 5.1");
		Assert.Equal(tries + 1, Count("sign-in refused"));
	}
}
