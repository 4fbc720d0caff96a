/*
 * Checks the main menu through GameTest's commands: saved settings read on Boot, the three objects
 * kept across scene changes, the settings and rating panels, mute and language toggles,
 * screenshots, scene fades and the achievement counters. Restart quits and boots again, so checks
 * after it show which values outlive a restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuOpensWithSavedSettingsAndKeepsOneCopyOfEachSingleton ()
	{
		// The settings are stored before Restart so the fresh Boot reads them; music mute is left
		// unset, so the music-on icon shows.
		SPlayerPrefs.SetInt ("SoundsMute", 1);
		SPlayerPrefs.SetString ("Language", "RU");
		Restart ();
		Assert.True (Active ("MusicOnImage") && !Active ("MusicOffImage"));
		Assert.True (Active ("SoundsOffImage") && !Active ("SoundsOnImage"));
		Assert.True (Active ("LanguageRuImage") && !Active ("LanguageEnImage"));
		Assert.Equal ("Играть", Text ("StartGameText"));
		Assert.Equal ("wdth: 1920 height: 1080", Text ("Text_WidthHeight"));
		Assert.Equal ("dpi: 160", Text ("Text_dpi"));

		// The three instances are taken before a trip to a level and back. Comparing references
		// afterwards shows the reloaded menu keeps the same objects, and the counts confirm one of
		// each.
		Object[] singletons = { LanguageManager.Instance, BackgroundMusic.Instance, SoundsControll.Instance };
		Run ("click StartGame", "key escape", "key escape");
		Assert.Equal ("Main menu", Scene);
		Assert.Equal (singletons, new Object[] { LanguageManager.Instance, BackgroundMusic.Instance, SoundsControll.Instance });
		Assert.Single (Object.FindObjectsOfType<LanguageManager> ());
		Assert.Single (Object.FindObjectsOfType<BackgroundMusic> ());
		Assert.Single (Object.FindObjectsOfType<SoundsControll> ());
	}

	[Fact]
	public void StartOpensLevelOneUntilALevelIsReachedThenLevelSelect ()
	{
		Run ("click StartGame");
		Assert.Equal ("1", Scene);
		Achievements.SetLevelReached (1);
		Restart ();
		Run ("click StartGame");
		Assert.Equal ("Select level", Scene);
	}

	[Fact]
	public void SettingsPanelShowsHidesAndEscapeHidesItThenQuits ()
	{
		Animator menu = GameObject.Find ("Menu").GetComponent<Animator> ();
		Run ("click ShowSettings");
		Assert.True (menu.GetBool ("ShowSettings"));
		Run ("click HideSettings");
		Assert.False (menu.GetBool ("ShowSettings"));
		// Escape with the settings open only closes them. A 0.5-second hold, 30 frames, counts
		// once and likewise only closes them, so only the last escape, with the panel shut, quits.
		Run ("click ShowSettings", "key escape");
		Assert.False (menu.GetBool ("ShowSettings"));
		Assert.False (Engine.quit);
		Run ("click ShowSettings");
		HoldEscape (0.5f);
		Assert.False (menu.GetBool ("ShowSettings"));
		Assert.False (Engine.quit);
		Run ("key escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void MusicMuteFlipsIconsAndSurvivesARestart ()
	{
		Run ("click MuteMusic");
		Assert.True (BackgroundMusic.Instance.audioSource.mute);
		Assert.True (Active ("MusicOffImage") && !Active ("MusicOnImage"));
		Restart ();
		Assert.True (BackgroundMusic.Instance.audioSource.mute);
		Assert.True (Active ("MusicOffImage") && !Active ("MusicOnImage"));
	}

	[Fact]
	public void MutedSoundsPlayNoButtonSnapOrBonesSound ()
	{
		Run ("click ShowSettings");
		// Clicks print ButtonSound until sounds are muted; after that neither clicks, the row snap
		// nor the solve's bones print any Sound line.
		Assert.Contains ("Sound: ButtonSound", TakeOutput ());
		Run ("click MuteSounds");
		Assert.True (Active ("SoundsOffImage") && !Active ("SoundsOnImage"));
		Assert.Equal (1, SPlayerPrefs.GetInt ("SoundsMute", 0));
		Run ("click StartGame", DragRow2Right, TapTile11);
		Assert.Equal (1, Achievements.GetLevelReached ());
		Assert.DoesNotContain ("Sound:", TakeOutput ());
	}

	[Fact]
	public void LanguageFlipsIsSavedAndRefreshesTexts ()
	{
		Assert.Equal ("Play", Text ("StartGameText"));
		// ChangeLanguage toggles between EN and RU, saves the choice under Language and rewrites
		// the visible texts at once.
		Run ("click ChangeLanguage");
		Assert.Equal ("RU", SPlayerPrefs.GetString ("Language", "EN"));
		Assert.True (Active ("LanguageRuImage") && !Active ("LanguageEnImage"));
		Assert.Equal ("Играть", Text ("StartGameText"));
		Assert.Equal ("Настройки", Text ("ShowSettingsText"));
		Run ("click ChangeLanguage");
		Assert.Equal ("Play", Text ("StartGameText"));
	}

	[Fact]
	public void MissingLanguageKeyGivesEmptyStringAndAWarning ()
	{
		Assert.Equal ("", LanguageManager.Instance.GetString ("no such key"));
		Assert.Contains ("Warning:", TakeOutput ());
	}

	[Fact]
	public void RateUsNowSavesRatedAndOpensStoreLaterJustCloses ()
	{
		// Space in the main menu opens the RateUs prompt. RateLater closes it without marking the
		// game rated, while RateNow marks it and opens the store address.
		Run ("key space");
		Assert.True (Object.FindObjectOfType<RateUs> ());
		Run ("click RateLater");
		Assert.False (Object.FindObjectOfType<RateUs> ());
		Assert.False (Achievements.GameRated ());
		Run ("key space", "click RateNow");
		Assert.False (Object.FindObjectOfType<RateUs> ());
		Assert.True (Achievements.GameRated ());
		Assert.Contains ("Open URL: https://play.google.com/store/apps/details?id=", TakeOutput ());
	}

	[Fact]
	public void KeyPWritesADatedScreenshotUnderScreenshots ()
	{
		// The relative Screenshots folder lands in the test's fresh current directory, and the
		// file name carries a date and a time joined by dashes.
		Run ("key p");
		string[] files = Directory.GetFiles ("Screenshots");
		Assert.Single (files);
		Assert.Matches (@"Screenshot_\d\d-\d\d-\d{4} \d\d-\d\d-\d\d\.png$", files [0]);
	}

	[Fact]
	public void ScenesFadeInAndLoadsWaitForTheFadeOut ()
	{
		// With settleSeconds at 0 each wait is exact. Half a second after Start the overlay alpha
		// is above 0.3 and the menu is still up. At 1.3 seconds level 1 is loaded under an overlay
		// above 0.9, and 1.5 seconds later the overlay is clear.
		Game.settleSeconds = 0;
		Assert.Equal (0, GUI.color.a);
		Run ("click StartGame", "wait 0.5");
		Assert.Equal ("Main menu", Scene);
		Assert.True (GUI.color.a > 0.3f);
		Run ("wait 0.8");
		Assert.Equal ("1", Scene);
		Assert.True (GUI.color.a > 0.9f);
		Run ("wait 1.5");
		Assert.Equal (0, GUI.color.a);
	}

	[Fact]
	public void AchievementsLevelOnlyRisesAndClearingKeepsRatedAndMutes ()
	{
		Achievements.SetLevelReached (5);
		// A lower level never replaces a higher one, so 3 after 5 leaves 5.
		Achievements.SetLevelReached (3);
		Assert.Equal (5, Achievements.GetLevelReached ());
		Achievements.SetBones (7);
		Assert.Equal (7, Achievements.GetBones ());
		Achievements.SetGameRated ();
		Run ("click MuteMusic", "click MuteSounds");
		// ClearAllProgress zeroes level and bones but keeps the rated flag and both mute settings.
		Achievements.ClearAllProgress ();
		Assert.Equal (0, Achievements.GetLevelReached ());
		Assert.Equal (0, Achievements.GetBones ());
		Assert.True (Achievements.GameRated ());
		Assert.Equal (1, SPlayerPrefs.GetInt ("MusicMute", 0));
		Assert.Equal (1, SPlayerPrefs.GetInt ("SoundsMute", 0));
	}
}
