// Tests boot and intro, menu navigation, the location list and the level list.
using System.IO;
using System.Linq;
using BralaDor.Controllers;
using BralaDor.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IntroAndMenuTests : GameTest
{
	/// <summary>
	/// Text of the page marker at the given index. The current page's marker text differs from the
	/// others, and after 2.2 s the current marker moves from page 0 to page 1.
	/// </summary>
	static string Pager(int page) => Find("IntroPager").transform.GetChild(page).GetComponent<Text>().text;

	static bool Interactable(string name) => Find(name).GetComponent<Button>().interactable;

	/// <summary>
	/// Passes true as the fourth argument, as Unlock does.
	/// </summary>
	static void Save(int location, int level, LevelResults results) => GameResultsController.s_Instance.AddLevelResults(location, level, results, true);

	[Fact]
	public void BootLoadsEverythingAndTheIntroOpensTheMenu()
	{
		Assert.True(Logged("loading: Languages/English/messages.po"));
		// A boot on a fresh folder writes both save files, loads the English language file and
		// connects to the play service.
		Assert.True(File.Exists(Path.Combine(saves, "game_results.dat")));
		Assert.True(File.Exists(Path.Combine(saves, "settings.dat")));
		Assert.True(GPGSController.s_Instance.isConnected());
		Assert.Equal(GameState.Intro, State);
		Assert.True(Gui("Intro").activeSelf);
		Assert.Equal("IntroMusic", Music.clip.name);
		Assert.True(Music.isPlaying);
		Assert.Equal("\uF192", Pager(0));
		Do("wait 2.2");
		Assert.Equal("\uF10C", Pager(0));
		Assert.Equal("\uF192", Pager(1));
		Do("wait 0.4");
		// By 2.6 s the intro has scrolled halfway, checked to 3 decimal places.
		Assert.Equal(0.5f, Find("Intro").GetComponent<ScrollRect>().horizontalNormalizedPosition, 3);
		// With no input, the intro ends on its own and opens the menu by about 7.6 s.
		Do("wait 5");
		Assert.Equal(GameState.Menu, State);
		// Rebooting on the same saves with a portrait screen sizes the intro pages to 1080 by
		// 1920.
		EngineHost.SetScreenSize(1080, 1920);
		Boot();
		Assert.Equal(new Vector2(1080, 1920), Find("IntroPage1").GetComponent<RectTransform>().sizeDelta);
		// Escape skips the intro straight to the menu.
		Do("tap Escape");
		Assert.Equal(GameState.Menu, State);
		Assert.True(Gui("Menu").activeSelf);
		Assert.False(Gui("Intro").activeSelf);
	}

	[Fact]
	public void MenuOpensEachScreenAndEscapeGoesBack()
	{
		Do("tap Escape");
		Assert.Equal("MenuMusic", Music.clip.name);
		Assert.True(Music.isPlaying);
		// Each row holds the button that opens a dialog, the dialog, and the button that closes
		// it. Every dialog closes back to the Menu state.
		foreach (string[] screen in new[]
		{
			new[] { "ButtonSettings", "DialogSettings", "ButtonSettingsCancel" },
			new[] { "ButtonInfo", "DialogInfo", "ButtonInfoOk" },
			new[] { "ButtonGooglePlay", "DialogGooglePlay", "ButtonGooglePlayOk" },
			new[] { "ButtonExit", "DialogExit", "ButtonExitCancel" }
		})
		{
			Do("click " + screen[0]);
			Assert.True(Gui(screen[1]).activeSelf);
			Do("click " + screen[2]);
			Assert.False(Gui(screen[1]).activeSelf);
			Assert.Equal(GameState.Menu, State);
		}
		Do("click ButtonLocations", "click Location0");
		Assert.Equal(GameState.Levels, State);
		// Escape goes back one screen at a time: levels, then locations, then the menu.
		Do("tap Escape");
		Assert.Equal(GameState.Locations, State);
		Do("tap Escape");
		Assert.Equal(GameState.Menu, State);
		// Escape on the menu opens the exit dialog, and the state becomes ModalDialog.
		Do("tap Escape");
		Assert.True(Gui("DialogExit").activeSelf);
		Assert.Equal(GameState.ModalDialog, State);
	}

	[Fact]
	public void LocationListShowsLocksAndStarsAndOpensLevels()
	{
		Do("tap Escape", "click ButtonLocations");
		// With fresh saves, location 0 is open with 0 stars. Location 1 shows "???" and a lock,
		// has no stars panel and cannot be clicked.
		Assert.Equal("Green Valley", TextOf("Location0/LocationTitle"));
		Assert.Equal("0", TextOf("Location0/LocationStars/LocationStarsEarned"));
		Assert.Equal("???", TextOf("Location1/LocationTitle"));
		Assert.NotNull(Find("Location1/LocationLock"));
		Assert.Null(Find("Location1/LocationStars"));
		Assert.False(Interactable("Location1"));
		// Two three-star levels give 6 earned stars out of 6, against the 3 needed. Every target
		// is taken in both levels (targets equal totalTargets), and the location shows its
		// all-destroyed mark and logo.
		Save(0, 0, new LevelResults { score = 25, stars = 3, targets = 5, totalStars = 3, totalTargets = 5 });
		Save(0, 1, new LevelResults { score = 20, stars = 3, targets = 6, totalStars = 3, totalTargets = 6 });
		Unlock(1, 0);
		// Leaving and reopening the list rebuilds it from the new saves.
		Do("click ButtonLocationsBack", "click ButtonLocations");
		Assert.Equal("6", TextOf("Location0/LocationStars/LocationStarsEarned"));
		Assert.Equal("3", TextOf("Location0/LocationStars/LocationStarsNeeded"));
		Assert.Equal("6", TextOf("Location0/LocationStars/LocationStarsTotal"));
		Assert.NotNull(Find("Location0/LocationAllDestroyed"));
		Assert.NotNull(Find("Location0/LocationLogo"));
		Assert.Equal("Stone Fort", TextOf("Location1/LocationTitle"));
		Assert.Null(Find("Location1/LocationAllDestroyed"));
		Do("click Location1");
		Assert.Equal(GameState.Levels, State);
		Assert.Equal("Stone Fort", TextOf("LevelsTitle"));
	}

	[Fact]
	public void LevelListShowsLocksAndStarsAndLoadsALevel()
	{
		Do("tap Escape", "click ButtonLocations", "click Location0");
		Assert.Equal("Green Valley", TextOf("LevelsTitle"));
		Assert.Equal("1", TextOf("Level0/LevelTitle"));
		Assert.NotNull(Find("Level1/LevelLock"));
		Assert.False(Interactable("Level1"));
		// Saving two stars on level 0 and unlocking level 1 changes the level list once it is
		// reopened.
		Save(0, 0, new LevelResults { score = 20, stars = 2 });
		Unlock(0, 1);
		Do("click ButtonLevelsBack", "click Location0");
		Assert.Equal("2", TextOf("LevelsStars"));
		Assert.Equal("3", TextOf("LevelsStarsNeeded"));
		// With two stars saved, the first two star texts are active and the third is not.
		Assert.Equal(new[] { true, true, false }, Find("Level0/LevelStars").GetComponentsInChildren<Text>(true).Select(t => t.gameObject.activeSelf));
		Assert.Null(Find("Level1/LevelLock"));
		// Level 1 has a zero-based id of 1 and loads its own targets, such as Enemy3.
		Do("click Level1", "wait 0.1");
		Assert.Equal(GameState.Preview, State);
		Assert.Equal(1, LevelController.s_Instance.GetActiveLevelId());
		Assert.NotNull(Find("Enemy3"));
	}
}
