// Test base: boots the example's scenes on a fresh save folder and drives them as a player would.
using System;
using System.IO;
using System.Linq;
using BralaDor.Controllers;
using BralaDor.Utils;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string saves = Path.Combine(Path.GetTempPath(), "bralador-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		EngineHost.SetScreenSize(1920, 1080);
		Boot();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		PlayGamesPlatform.RefuseSignIn = false;
		if (Directory.Exists(saves))
		{
			Directory.Delete(saves, true);
		}
	}

	// Starts the program again on the same save folder.
	protected void Boot()
	{
		DemoScenes.Boot(saves);
		EngineHost.Frame();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Execute(command);
		}
	}

	protected static GameController Game => GameController.s_Instance;

	protected static GameState State => Game.GetGameState();

	protected static GameObject Gui(string name) => Game.GetGuiObject(name);

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

	protected static bool Logged(string part) => EngineHost.Log.Any(line => line.Contains(part));

	protected static int Count(string part) => EngineHost.Log.Count(line => line.Contains(part));

	protected static AudioSource Music => SoundController.s_Instance.MusicPlayer;

	// From the intro to the preview of a level.
	protected static void OpenLevel(int location = 0, int level = 0)
	{
		Do("tap Escape", "click ButtonLocations", "click Location" + location, "click Level" + level, "wait 0.1");
	}

	// From the intro into a running level.
	protected static void PlayLevel(int location = 0, int level = 0)
	{
		OpenLevel(location, level);
		Do("click ButtonSkipPreview", "wait 0.1");
	}

	// Opens a level in the saved progress, as winning the level before it does.
	protected static void Unlock(int location, int level)
	{
		GameResultsController.s_Instance.AddLevelResults(location, level, new LevelResults(), true);
	}

	protected static void Fire()
	{
		Do("wait 1.5", "tap Space");
	}
}
