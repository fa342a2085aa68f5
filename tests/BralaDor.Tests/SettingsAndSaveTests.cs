// Tests the settings dialog and that results and settings saved by one run are read by the next.
using BralaDor.Controllers;
using BralaDor.UI;
using Xunit;

public class SettingsAndSaveTests : GameTest
{
	/// <summary>
	/// GetFloat's success flag is ignored, so an unknown parameter name reads as 0.
	/// </summary>
	static float Mixer(string name)
	{
		Game.mainMixer.GetFloat(name, out float value);
		return value;
	}

	static float MusicSlider() => Gui("DialogSettings").GetComponent<DialogSettings>().musicSlider.value;

	[Fact]
	public void SettingsApplyOnOkAndDropOnCancel()
	{
		Do("tap Escape", "click ButtonSettings", "click ButtonMusicMin", "click ButtonEffectsMin");
		// The Min buttons only move the sliders; the mixer keeps 0 until OK applies them as -80
		// dB.
		Assert.Equal(0f, Mixer("musicVolume"));
		Do("click ButtonSettingsOk");
		Assert.False(Gui("DialogSettings").activeSelf);
		Assert.Equal(-80f, Mixer("musicVolume"));
		Assert.Equal(-80f, Mixer("fxVolume"));

		// Reopening shows the saved -80. Both Cancel and Escape discard the slider moved to Max,
		// and Escape returns to the menu.
		Do("click ButtonSettings");
		Assert.Equal(-80f, MusicSlider());
		Do("click ButtonMusicMax", "click ButtonSettingsCancel", "click ButtonSettings");
		Assert.Equal(-80f, MusicSlider());
		Do("click ButtonMusicMax", "tap Escape");
		Assert.False(Gui("DialogSettings").activeSelf);
		Assert.Equal(GameState.Menu, State);
		Assert.Equal(-80f, Mixer("musicVolume"));
		Assert.Equal(-80f, GameSettingsController.s_Instance.GetGameSettings().musicVolume);
	}

	[Fact]
	public void ResultsAndSettingsAreReadByTheNextRun()
	{
		// Two shots in the first level, at Enemy1 and then Bomb1, must leave a score of 25 and 3
		// stars. Music is then set to its minimum and saved.
		PlayLevel();
		Do("wait 1.5", "tap Space", "hit Enemy1", "wait 1.5", "tap Space", "hit Bomb1", "wait 3");
		Do("click ButtonResultLevels", "tap Escape", "tap Escape", "click ButtonSettings", "click ButtonMusicMin", "click ButtonSettingsOk");

		// Boot starts a new run, so every value below must come from what the previous run stored.
		Boot();
		Assert.Equal(-80f, Mixer("musicVolume"));
		Assert.Equal(25, GameResultsController.s_Instance.GetLevelResults(0, 0).score);
		Assert.Equal(3, GameResultsController.s_Instance.GetLevelResults(0, 0).stars);
		Do("tap Escape", "click ButtonLocations", "click Location0");
		Assert.Equal("3", TextOf("LevelsStars"));
		// Level1 opens only because the first level was completed; the scene it loads is logged as
		// Level1-2.
		Do("click Level1", "wait 0.1");
		Assert.Equal(GameState.Preview, State);
		Assert.True(Logged("loaded Level1-2"));
	}
}
