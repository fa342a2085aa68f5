// Tests the rules of a level: stars, score limits, how a level ends, kept best results, unlocking and the timer text.
using BralaDor.Controllers;
using BralaDor.Targets;
using BralaDor.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelRulesTests : GameTest
{
	static GameResultsController Results => GameResultsController.s_Instance;

	// Replaces level 1-1: a target per score (an aim when positive) under the given limits; ground and a high point make the bounds hold the gun.
	static void Level(float maxTime, int maxBullets, int maxScore, float percent, params int[] scores)
	{
		// Registering replaces the builder only for later loads, so tests call this before opening
		// or restarting the level.
		EngineHost.RegisterScene("Level1-1", () =>
		{
			SceneSettings settings = new GameObject("SceneSettings").AddComponent<SceneSettings>();
			settings.maxTime = maxTime;
			settings.maxBullets = maxBullets;
			settings.maxTotalScore = maxScore;
			settings.maxTotalScoreInPercents = percent;
			Transform scene = new GameObject("scene").transform;
			GameObject ground = GameObject.CreatePrimitive(PrimitiveType.Cube);
			ground.transform.SetParent(scene);
			ground.transform.localScale = new Vector3(30, 1, 60);
			GameObject top = new GameObject("BoundsTop");
			top.transform.SetParent(scene);
			top.transform.position = new Vector3(0, 20, 0);
			for (int i = 0; i < scores.Length; i++)
			{
				GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
				go.name = "Target" + i;
				go.transform.SetParent(scene);
				// Targets sit 3 units apart along x, named Target0, Target1 and so on.
				go.transform.position = new Vector3(i * 3, 1, 0);
				TargetDestructibleObject target = go.AddComponent<TargetDestructibleObject>();
				target.score = scores[i];
				target.isAim = scores[i] > 0;
				target.deleteAfterDestroy = true;
			}
		});
	}

	/// <summary>
	/// From the results screen back to a running level; the reload uses whatever builder is
	/// registered now.
	/// </summary>
	static void Restart()
	{
		Do("click ButtonResultRestart", "wait 0.1", "click ButtonSkipPreview");
	}

	/// <summary>
	/// Each target gets a shot and a hit; the 2.5 s wait lets the level end.
	/// </summary>
	static void Shoot(params string[] targets)
	{
		foreach (string target in targets)
		{
			Fire();
			Do("hit " + target);
		}
		Do("wait 2.5");
	}

	/// <summary>
	/// Replaces the score with the given value and reads the star count for level 1-1, where 25
	/// points is the full score.
	/// </summary>
	static int Stars(int score)
	{
		Game.ResetScore();
		Game.AddScore(score, Game.gameObject);
		return Game.GetStarsNumber();
	}

	[Fact]
	public void StarsFollowScoreProgressWithOneGuaranteed()
	{
		PlayLevel();
		// With one star guaranteed, 0 and 9 points both give one star. 17 gives two, and both 25
		// and 40 give three.
		Assert.Equal(1, Stars(0));
		Assert.Equal(1, Stars(9));
		Assert.Equal(2, Stars(17));
		Assert.Equal(3, Stars(25));
		Assert.Equal(3, Stars(40));
		// Without the guarantee, 8 points give no star and 9 give one.
		Game.oneStarGaranted = false;
		Assert.Equal(0, Stars(8));
		Assert.Equal(1, Stars(9));
	}

	[Fact]
	public void AnAbsoluteScoreLimitWinsOverAPercentage()
	{
		// An absolute limit of 15 is shown instead of 50% of the 40 total points.
		Level(0, 0, 15, 50, 10, 30);
		OpenLevel();
		Assert.Equal("15", TextOf("PreviewScoreLimitValue"));
		// With no absolute limit, 50% of 10 + 30 gives the limit of 20 that the preview and the
		// HUD show.
		Level(0, 0, 0, 50, 10, 30);
		// The first Escape leaves the preview, the second pauses the game, and Restart reloads
		// with the new builder.
		Do("tap Escape", "tap Escape", "click ButtonRestart", "wait 0.1");
		Assert.Equal("20", TextOf("PreviewScoreLimitValue"));
		Do("tap Escape");
		Assert.Equal("20", TextOf("LimitScoreValue"));
		// With both limits at 0, there is no score limit row.
		Level(0, 0, 0, 0, 10, 30);
		Do("tap Escape", "click ButtonRestart", "wait 0.1");
		Assert.Null(Find("PreviewScoreLimit"));
	}

	/// <summary>
	/// The four cases: 1 s passes with no shot (time over), the single bullet misses (bullets
	/// over), 10 of a required 30 points (too few), and 10 of 10 points (a win).
	/// </summary>
	[Theory]
	[InlineData(1f, 0, 0, false, false, "Time over")]
	[InlineData(0f, 1, 0, true, false, "Bullets over")]
	[InlineData(0f, 0, 30, true, true, "Not enough points. Scored 10 from 30")]
	[InlineData(0f, 1, 10, true, true, "Score: 10")]
	public void LevelEndsInAWinOrOneOfThreeLosses(float maxTime, int maxBullets, int maxScore, bool fire, bool hit, string end)
	{
		Level(maxTime, maxBullets, maxScore, 0, 10);
		PlayLevel();
		if (fire)
		{
			Fire();
			Do(hit ? "hit Target0" : "wait 0.1");
		}
		// With a bullet limit set, a later tap fires nothing: the bullet count stays at the shots
		// taken above.
		if (maxBullets > 0)
		{
			Do("wait 1.5", "tap Space");
		}
		Do("wait 3");
		Assert.Equal(GameState.LevelResults, State);
		Assert.Equal(end, TextOf("ResultText"));
		bool win = end.StartsWith("Score");
		Assert.Equal(win, Find("ButtonNextLevel").GetComponent<Button>().interactable);
		// Only a win saves a score and opens level 1-2.
		Assert.Equal(win ? 10 : 0, Results.GetLevelResults(0, 0).score);
		Assert.Equal(win, Results.GetLevelResults(0, 1) != null);
		Assert.Equal(fire ? 1 : 0, Object.FindObjectsOfType<BulletController>().Length);
	}

	[Fact]
	public void LevelWaitsForMovingObjectsBeforeItEnds()
	{
		// Hitting Ram sets it moving. Once Enemy5 and Enemy6 fall, no aims remain, but the level
		// stays in play until Ram hits the wall.
		Unlock(1, 0);
		PlayLevel(1, 0);
		Fire();
		Do("hit Ram");
		Shoot("Enemy5", "Enemy6");
		Assert.Equal(0, Game.GetAims());
		Assert.Equal(GameState.Game, State);
		Do("collide Ram Wall", "wait 2.5");
		Assert.Equal(GameState.LevelResults, State);
		Assert.Equal("Not enough points. Scored 20 from 30", TextOf("ResultText"));
	}

	[Fact]
	public void SavedResultsKeepTheBestAndTakeTheNewTotals()
	{
		// First run: 3 bullets and two hits on the 10-point targets give 20 points.
		Level(0, 3, 0, 0, 10, 10, -5);
		PlayLevel();
		Shoot("Target0", "Target1");
		int time = Results.GetLevelResults(0, 0).time;
		// Second run: 6 bullets, and the -5 target is hit too, giving 15.
		Level(0, 6, 0, 0, 10, 10, -5);
		Restart();
		Shoot("Target2", "Target0", "Target1");
		Assert.Equal("Score: 15", TextOf("ResultText"));
		LevelResults saved = Results.GetLevelResults(0, 0);
		// The saved score, stars, bullets, aims and time stay those of the better first run.
		Assert.Equal((20, 3, 2, 2, time), (saved.score, saved.stars, saved.bullets, saved.aims, saved.time));
		// The totals come from the level as it is now: a 6-bullet limit, a 20-point total from the
		// two positive targets, and 2 aims.
		Assert.Equal((6, 20, 2), (saved.totalBullets, saved.totalScore, saved.totalAims));
	}

	[Fact]
	public void WinsOpenTheNextLevelAndTheNextLocationOnlyWithStarsAndAScoredLastLevel()
	{
		PlayLevel();
		Shoot("Enemy1", "Bomb1");
		Assert.NotNull(Results.GetLevelResults(0, 1));
		Assert.Null(Results.GetLevelResults(1, 0));
		Do("click ButtonNextLevel", "wait 0.1", "click ButtonSkipPreview");
		// Location 0 now needs 5 stars. Three from level 1-1 plus one here makes 4, so location 1
		// stays locked.
		LevelController.s_Instance.GetActiveLocation().starsToComplete = 5;
		Shoot("Hostage", "Enemy3", "Enemy4");
		Assert.Equal(1, Results.GetLevelResults(0, 1).stars);
		Assert.Null(Results.GetLevelResults(1, 0));
		// Replaying without the hostage gives 3 stars: 3 + 3 = 6, which is enough, so location 1
		// opens.
		Restart();
		Shoot("Enemy3", "Enemy4");
		Assert.Equal(3, Results.GetLevelResults(0, 1).stars);
		Assert.NotNull(Results.GetLevelResults(1, 0));
	}

	[Fact]
	public void TimerShowsMinutesAndSeconds()
	{
		Unlock(0, 1);
		OpenLevel(0, 1);
		// This level's 90 s limit reads 01:30. After skipping the preview and waiting 1 s, the
		// timer reads 01:28.
		Assert.Equal("01:30", TextOf("PreviewTimeLimitValue"));
		Do("click ButtonSkipPreview", "wait 1");
		Assert.Equal("01:28", TextOf("TimerValue"));
		Color normal = Find("TimerValue").GetComponent<Text>().color;
		// At 00:09 the timer still has its normal color; one second later it switches to the
		// critical color.
		Do("wait 79");
		Assert.Equal("00:09", TextOf("TimerValue"));
		Assert.Equal(normal, Find("TimerValue").GetComponent<Text>().color);
		Do("wait 1");
		Assert.Equal(Game.colorCriticalTime, Find("TimerValue").GetComponent<Text>().color);
		// Fractions of a second are dropped: 125.7 s gives 02:05 and 59.99 s gives 00:59.
		Assert.Equal("02:05", Game.GetTimerString(125.7f));
		Assert.Equal("00:59", Game.GetTimerString(59.99f));
		Assert.Equal("10:00", Game.GetTimerString(600));
	}
}
