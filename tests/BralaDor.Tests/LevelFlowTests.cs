// Tests a level's load and preview, hits and score on the HUD, and the win with its results.
using System.Linq;
using BralaDor.Controllers;
using BralaDor.Targets;
using BralaDor.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : GameTest
{
	/// <summary>
	/// Counts the InfoPanel markers placed over targets.
	/// </summary>
	static int Markers => Object.FindObjectsOfType<InfoPanel>().Length;

	[Fact]
	public void LevelLoadsIntoPreviewWithLimitsAndMarkers()
	{
		OpenLevel();
		Assert.Equal(GameState.Preview, State);
		// The preview runs with the time scale at 0, so the level does not move until play starts.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("PreviewCamera", CameraController.s_Instance.GetActiveCamera().name);
		Assert.Equal(2, Game.GetAims());
		Assert.Equal(25, Game.GetTotalScore());
		// The scene bounds reach 20 in y and -32.5 in z.
		Assert.Equal(20f, Game.sceneRootBounds.max.y, 3);
		Assert.Equal(-32.5f, Game.sceneRootBounds.min.z, 3);
		Assert.StartsWith("LevelMusic", SoundController.s_Instance.MusicPlayer.clip.name);
		Assert.Equal("2", TextOf("PreviewAimsValue"));
		// This level has a 5-bullet limit and needs 25 points for three stars. It has no time or
		// score limit, so those rows are absent.
		Assert.Equal("5", TextOf("PreviewBulletLimitValue"));
		Assert.Equal("25", TextOf("PreviewThreeStarsValue"));
		Assert.Null(Find("PreviewTimeLimit"));
		Assert.Null(Find("PreviewScoreLimit"));
		Assert.Equal(6, Markers);
		// The toggle removes 2 of the 6 markers, the same number as the level's aims.
		Do("click ToggleAims");
		Assert.Equal(4, Markers);
		Vector3 camera = CameraController.s_Instance.previewCamera.transform.position;
		// ButtonPreview starts the camera tour. After 1 s the preview screen is shown without the
		// target panel, and the camera has moved.
		Do("click ButtonPreview", "wait 1");
		Assert.NotNull(Find("PreviewScreen"));
		Assert.Null(Find("PreviewTargets"));
		Assert.True(PreviewController.s_Instance.IsActive());
		Assert.NotEqual(camera, CameraController.s_Instance.previewCamera.transform.position);
		// A touch drag stops the automatic tour. Calling SetTouches with no arguments clears the
		// touches again.
		EngineHost.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(5, 0) });
		Do("wait 0.1");
		EngineHost.SetTouches();
		Assert.False(PreviewController.s_Instance.isPlaying());
		// Escape leaves the preview and starts play: time runs, markers are removed and the gun
		// camera is active.
		Do("tap Escape");
		Assert.Equal(GameState.Game, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Markers);
		Assert.Equal("GunCamera", CameraController.s_Instance.GetActiveCamera().name);
	}

	[Fact]
	public void HitsScoreWithComboAndTheHudShowsThem()
	{
		PlayLevel();
		Fire();
		Assert.NotNull(Find("Reload"));
		// Passing the combo ring and then hitting Enemy1 scores 20 and leaves 1 aim. Enemy1 is
		// removed, and its top falls loose under "scene" with a rigidbody.
		Do("trigger ComboRing bullet", "hit Enemy1");
		Assert.Equal(20, Game.GetScore());
		Assert.Equal(1, Game.GetAims());
		Assert.Null(Find("Enemy1"));
		Assert.Equal("scene", Find("Enemy1Top").transform.parent.name);
		Assert.NotNull(Find("Enemy1Top").GetComponent<Rigidbody>());
		Assert.Equal("20", TextOf("ScoreHitPoints"));
		Assert.Equal("1", TextOf("AimCounter"));
		// 0.1 s after the hit, the aim counter has changed color; the HUD shows 4 bullets left and
		// a combo of 2.
		Do("wait 0.1");
		Assert.NotEqual(Color.white, Find("AimCounter").GetComponent<Text>().color);
		Assert.Equal("4", TextOf("BulletCounterValue"));
		Assert.Equal("2", TextOf("Combo"));
		// The displayed score still reads 0 here. After 1.5 s more it shows 20, the slider
		// matches, the pop-up is gone and the combo is back to 1.
		Assert.Equal("0", TextOf("Score"));
		Do("wait 1.5");
		Assert.Equal("20", TextOf("Score"));
		Assert.Equal(20f, Game.sliderScoreProgress.value);
		Assert.Null(Find("ScoreHit(Clone)"));
		Assert.Equal("1", TextOf("Combo"));
		Assert.Null(Find("Reload"));
		Fire();
		// Hitting the civilian takes 10 points away, leaving 10.
		Do("hit Civilian", "wait 1.5");
		Assert.Equal(10, Game.GetScore());
		Assert.Null(Find("Civilian"));
		// Dropping Enemy2 to y = -20 without a hit adds 10 points, bringing the score back to 20.
		TargetDestructibleObject enemy2 = Find("Enemy2").GetComponent<TargetDestructibleObject>();
		enemy2.deleteAfterDestroy = false;
		enemy2.transform.position = new Vector3(3, -20, 0);
		Do("wait 0.1");
		Assert.Equal(20, Game.GetScore());
	}

	[Fact]
	public void WinShowsResultsSavesAndUnlocksTheNextLevel()
	{
		PlayLevel();
		Fire();
		Do("hit Enemy1");
		Fire();
		// The 2.5 s wait after the second hit is enough for the results screen to open.
		Do("hit Bomb1", "wait 2.5");
		Assert.Equal(GameState.LevelResults, State);
		Assert.Equal("You are the best!", TextOf("ResultTitle"));
		Assert.Equal("Level 1", TextOf("ResultLevel"));
		Assert.Equal("Score: 25", TextOf("ResultText"));
		// Three star children are active for the full 25 points.
		Assert.Equal(3, Find("ResultStars").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		Assert.Null(Find("ResultAllDestroyed"));
		// There are four detail rows; the last shows a time of 00:03 against 00:00 at 0%.
		Assert.Equal(new[] { "2/2\n100%", "4/5\n80%", "2/5\n40%", "00:03/00:00\n0%" },
			Find("ResultDetails").GetComponentsInChildren<ResultDetailItem>().Select(r => r.textResult.text));
		Assert.Equal(4, Find("ResultDetails").transform.childCount);
		Assert.True(Find("ButtonNextLevel").GetComponent<Button>().interactable);
		LevelResults saved = GameResultsController.s_Instance.GetLevelResults(0, 0);
		Assert.Equal((25, 3, 2, 2), (saved.score, saved.stars, saved.bullets, saved.aims));
		// The win also stores results for the next level, which opens it.
		Assert.NotNull(GameResultsController.s_Instance.GetLevelResults(0, 1));
		// The win reports achievement progress and a leaderboard score; both appear in the log.
		Assert.True(Logged("achievement LEVEL_ACHIEVEMENT_ID_1 progress 100"));
		Assert.True(Logged("leaderboard GAME_LEADERBOARD_ID score 25"));
	}
}
