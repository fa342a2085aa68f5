// Tests what follows a level's results (next, restart, too few stars, location and game over, ads) and pausing.
using BralaDor.Controllers;
using BralaDor.Utils;
using UnityEngine;
using Xunit;

public class AfterResultsTests : GameTest
{
	/// <summary>
	/// For each target it waits 1.5 s so the gun can fire again, taps Space and hits the named
	/// target. The closing 3 s wait lets the level reach its results screen, as the tests assert
	/// right after.
	/// </summary>
	static void Shoot(params string[] targets)
	{
		foreach (string target in targets)
		{
			Do("wait 1.5", "tap Space", "hit " + target);
		}
		Do("wait 3");
	}

	/// <summary>
	/// Reads only the object's own active flag, not whether its parents are active.
	/// </summary>
	static bool Shown(string gui) => Gui(gui).activeSelf;

	[Fact]
	public void RestartAndNextLevelFromResults()
	{
		PlayLevel();
		Shoot("Enemy1", "Bomb1");
		Assert.Equal(GameState.LevelResults, State);
		// Restarting from the results screen loads Level1-1 a second time, so the log holds two
		// loads. Score and aims are back to their starting values of 0 and 2.
		Do("click ButtonResultRestart", "wait 0.1");
		Assert.Equal(GameState.Preview, State);
		Assert.Equal(2, Count("loaded Level1-1"));
		Assert.Equal(0, Game.GetScore());
		Assert.Equal(2, Game.GetAims());
		Do("click ButtonSkipPreview");
		Shoot("Enemy1", "Bomb1");
		// Next Level loads Level1-2, whose zero-based level id is 1.
		Do("click ButtonNextLevel", "wait 0.1");
		Assert.Equal(GameState.Preview, State);
		Assert.True(Logged("loaded Level1-2"));
		Assert.Equal(1, LevelController.s_Instance.GetActiveLevelId());
	}

	[Fact]
	public void LastLevelWithTooFewStarsShowsMessageBox()
	{
		// Stores blank results for location 0, level 1, so the level list lets OpenLevel reach
		// that level.
		GameResultsController.s_Instance.AddLevelResults(0, 1, new LevelResults());
		OpenLevel(0, 1);
		Do("click ButtonSkipPreview");
		// Hitting the hostage leaves this level at one star. That is too few to finish location 0,
		// so Next Level returns to the level list with a message box instead of moving on.
		Shoot("Hostage", "Enemy3", "Enemy4");
		Assert.Equal(1, GameResultsController.s_Instance.GetLevelResults(0, 1).stars);
		Do("click ButtonNextLevel");
		Assert.True(Shown("Levels"));
		Assert.True(Shown("DialogMessageBox"));
		Assert.Equal("There are not enough stars to win", TextOf("MessageText"));
		Do("click ButtonMessageOk");
		Assert.False(Shown("DialogMessageBox"));
		Assert.Equal(GameState.Levels, State);
	}

	[Fact]
	public void FinishingLocationsAndGame()
	{
		// Winning both levels of location 0 ends the location. This shows the Congratulation scene
		// and its music.
		PlayLevel();
		Shoot("Enemy1", "Bomb1");
		Do("click ButtonNextLevel", "wait 0.1", "click ButtonSkipPreview");
		Shoot("Enemy3", "Enemy4");
		Do("click ButtonNextLevel", "wait 0.1");
		Assert.Equal(GameState.LocationOver, State);
		Assert.True(Logged("loaded Congratulation"));
		Assert.Equal("But the enemy disappeared in Stone Fort province!", TextOf("LocationOverText2"));
		Assert.Equal("CongratulationMusic", SoundController.s_Instance.MusicPlayer.clip.name);
		// The effects player is made to loop the menu music so the test can check that leaving the
		// location-over screen stops it.
		AudioSource other = SoundController.s_Instance.SoundFxPlayer;
		other.clip = SoundController.s_Instance.MenuMusic;
		other.loop = true;
		other.Play();
		Assert.True(other.isPlaying);
		Do("click ButtonLocationOverNext");
		Assert.False(other.isPlaying);
		Assert.Equal(GameState.Locations, State);
		// Finishing a location shows no interstitial ad; ending the game below does.
		Assert.False(Logged("Ads: Interstitial shown"));

		// Location 1 is reachable now that location 0 is finished. Winning its level with Tower,
		// Enemy5 and Enemy6 ends the whole game.
		Do("click Location1", "click Level0", "wait 0.1", "click ButtonSkipPreview");
		Shoot("Tower", "Enemy5", "Enemy6");
		Do("click ButtonNextLevel", "wait 0.1");
		Assert.True(Logged("Ads: Interstitial shown"));
		Assert.Equal(GameState.GameOver, State);
		Assert.Equal("Game over", TextOf("GameOverText1"));
		Do("click ButtonGameOverNext");
		Assert.Equal(GameState.Menu, State);
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilResumed()
	{
		PlayLevel();
		AudioSource music = SoundController.s_Instance.MusicPlayer;
		// Zoom is turned on before pausing. After resuming, the active camera is the gun camera,
		// so the pause leaves zoom.
		Do("click ButtonZoom", "wait 0.2");
		Assert.True(CameraController.s_Instance.isZoomCamera());
		Do("tap Escape");
		Assert.Equal(GameState.Pause, State);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(music.isPlaying);
		// The second Escape resumes: time scale returns to 1 and the music plays again.
		Do("tap Escape", "wait 1.2");
		Assert.Equal(GameState.Game, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(music.isPlaying);
		Assert.Equal(CameraController.s_Instance.gunCamera, CameraController.s_Instance.GetActiveCamera());
		Do("click ButtonPause", "click ButtonResume");
		Assert.Equal(GameState.Game, State);
		Fire();
		// Restarting from pause after a hit reloads the level (the second load in the log) and
		// puts the aims back at 2.
		Do("hit Enemy1", "click ButtonPause", "click ButtonRestart", "wait 0.1");
		Assert.Equal(GameState.Preview, State);
		Assert.Equal(2, Count("loaded Level1-1"));
		Assert.Equal(2, Game.GetAims());
	}
}
