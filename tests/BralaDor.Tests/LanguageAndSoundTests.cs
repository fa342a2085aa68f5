// Tests the language file (loading, parsing, translation) and the game's music and sounds.
using System;
using System.IO;
using System.Linq;
using BralaDor.Controllers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageAndSoundTests : GameTest
{
	// Runs the test with the resources in a temporary folder holding one language file.
	void WithLanguage(SystemLanguage language, string po, Action test)
	{
		// The resources path is shared engine state, so it is saved here and put back in finally,
		// even when the test throws.
		string resources = EngineHost.ResourcesPath;
		string folder = Path.Combine(saves, "Resources", "Languages", language.ToString());
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "messages.po.txt"), po);
		// The file is written as messages.po.txt, while the log and the not-found message name it
		// messages.po.
		EngineHost.ResourcesPath = Path.Combine(saves, "Resources");
		try
		{
			test();
		}
		finally
		{
			EngineHost.ResourcesPath = resources;
		}
	}

	[Fact]
	public void LanguageFileTranslatesUiAndMessages()
	{
		// The "{0}" placeholder is kept in the translation, so the score 25 fills it as "Points :
		// 25".
		WithLanguage(SystemLanguage.English, "msgid \"Play\"\nmsgstr \"Jouer\"\n\nmsgid \"Score: {0}\"\nmsgstr \"Points : {0}\"\n\nmsgid \"Level\"\nmsgstr \"Niveau\"\n\n", () =>
		{
			// Boots again so the menu labels are built from the temporary language file.
			Boot();
			Assert.True(Logged("loading: Languages/English/messages.po"));
			Assert.Equal("Jouer", Gui("Menu").transform.Find("ButtonLocations/Label").GetComponent<Text>().text);
			PlayLevel();
			Do("wait 1.5", "tap Space", "hit Enemy1", "wait 1.5", "tap Space", "hit Bomb1", "wait 3");
			Assert.Equal("Points : 25", TextOf("ResultText"));
			Assert.Equal("Niveau 1", TextOf("ResultLevel"));
		});
	}

	[Fact]
	public void LangParsesPairsLineBreaksDuplicatesAndMissingFiles()
	{
		// The file holds a comment line, an escaped line break in both the id and the text, a
		// second entry for "Yes", an extra blank line, and a last entry with no trailing newline.
		string po = "# a comment\nmsgid \"Yes\"\nmsgstr \"Oui\"\n\nmsgid \"Two\\nlines\"\nmsgstr \"Deux\\nlignes\"\n\n"
			+ "msgid \"Yes\"\nmsgstr \"Encore\"\n\n\nmsgid \"No\"\nmsgstr \"Non\"";
		WithLanguage(SystemLanguage.French, po, () =>
		{
			Assert.True(Lang.s_Instance.LoadLanguage(SystemLanguage.French));
			Assert.Equal(SystemLanguage.French, Lang.GetCurrentLanguage());
			// The first "Yes" entry wins, yet the log still shows the pair with "Encore" twice.
			Assert.Equal("Oui", Lang._("Yes"));
			Assert.Equal("Deux\nlignes", Lang._("Two\nlines"));
			Assert.Equal("Non", Lang._("No"));
			// An id missing from the file is returned unchanged.
			Assert.Equal("Play", Lang._("Play"));
			Assert.Equal(2, EngineHost.Log.Count(line => line.EndsWith("key=Yes val=Encore")));

			// A missing file makes the load fail and log the path. The current language reads
			// English, and the French entries already loaded still answer.
			Assert.False(Lang.s_Instance.LoadLanguage(SystemLanguage.German));
			Assert.True(Logged("Languages/German/messages.po file not found."));
			Assert.Equal(SystemLanguage.English, Lang.GetCurrentLanguage());
			Assert.Equal("Oui", Lang._("Yes"));
		});
	}

	[Fact]
	public void MusicAndSoundsFollowTheGame()
	{
		// Intro music plays once; menu music loops; a level picks a track named LevelMusic plus a
		// suffix.
		Assert.Equal("IntroMusic", Music.clip.name);
		Assert.True(Music.isPlaying);
		Assert.False(Music.loop);
		Do("tap Escape");
		Assert.Equal("MenuMusic", Music.clip.name);
		Assert.True(Music.loop);
		PlayLevel();
		Assert.StartsWith("LevelMusic", Music.clip.name);
		Assert.True(Music.isPlaying);

		Do("wait 1.5", "tap Space", "hit Enemy1");
		// The explosion plays on a separate SoundPlayer object. Pause stops it together with the
		// music, resume restarts both, and the object is gone within 10 s.
		AudioSource copy = GameObject.Find("SoundPlayer").GetComponent<AudioSource>();
		Assert.Equal("Explosion", copy.clip.name);
		Assert.True(copy.isPlaying);
		Do("tap Escape");
		Assert.False(Music.isPlaying);
		Assert.False(copy.isPlaying);
		Do("tap Escape");
		Assert.True(Music.isPlaying);
		Assert.True(copy.isPlaying);
		Do("wait 10");
		Assert.Null(GameObject.Find("SoundPlayer"));

		// Halfway through the fade, at 0.5 s, the volume is about 0.5. By 1.1 s the music has
		// stopped and its volume is back to 1.
		Game.StartCoroutine(SoundController.FadeSound(Music));
		Do("wait 0.5");
		Assert.True(Music.isPlaying);
		Assert.InRange(Music.volume, 0.4f, 0.6f);
		Do("wait 0.6");
		Assert.False(Music.isPlaying);
		Assert.Equal(1f, Music.volume);
	}
}
