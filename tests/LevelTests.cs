/*
 * Drives the game through its level scenes with GameTest's text commands, then checks scene names,
 * button states, cell positions, saved achievements and the lines the stubs print. Screen
 * coordinates follow the stub's 1920 by 1080 screen. Row 2 sits at y 540 and row 1 at y 864, 324
 * pixels higher. Column 2 sits at x 960 and column 1 at x 636, so DragRow2Right pulls the middle
 * row 270 pixels right. Each test starts from a fresh main menu. TakeOutput also clears what it
 * returns, so the order of runs and takes decides what a check sees.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void LevelSelectOpensReachedLevelsMarksTheNextAndLocksTheRest ()
	{
		// Reaching level 3 leaves levels 1 to 3 plain, marks 4 with the question mark and locks 5,
		// as the three buttons below check.
		Achievements.SetLevelReached (3);
		Run ("click StartGame");
		Assert.Equal ("Select level", Scene);
		UnityEngine.UI.Button open = GameObject.Find ("3").GetComponent<UnityEngine.UI.Button> ();
		UnityEngine.UI.Button next = GameObject.Find ("4").GetComponent<UnityEngine.UI.Button> ();
		UnityEngine.UI.Button locked = GameObject.Find ("5").GetComponent<UnityEngine.UI.Button> ();
		Assert.True (open.enabled && open.image.sprite == null);
		Assert.True (next.enabled && next.image.sprite.name == "QuestionMark");
		Assert.True (!locked.enabled && locked.image.sprite.name == "Lock");
		Run ("click 5");
		Assert.Equal ("Select level", Scene);
		Run ("click 2");
		Assert.Equal ("2", Scene);
		// Two escapes step back twice: from the level to level select, then from level select to
		// the main menu.
		Run ("key escape", "key escape");
		Assert.Equal ("Main menu", Scene);
	}

	[Fact]
	public void LevelSelectMarksTheFirstLevelWhenNoneIsReachedAndLocksNoneAtTheLast ()
	{
		// With no level reached, Start goes straight to level 1, so it takes the escape to reach
		// level select.
		Run ("click StartGame", "key escape");
		Assert.Equal ("QuestionMark", GameObject.Find ("1").GetComponent<UnityEngine.UI.Button> ().image.sprite.name);
		Assert.False (GameObject.Find ("2").GetComponent<UnityEngine.UI.Button> ().enabled);
		// At 38, the last level, no numbered button is left to mark, so the question mark moves to
		// ComingSoon and nothing is locked.
		Achievements.SetLevelReached (38);
		Run ("key escape", "click StartGame");
		Assert.Equal ("QuestionMark", GameObject.Find ("ComingSoon").GetComponent<UnityEngine.UI.Button> ().image.sprite.name);
		Assert.True (Object.FindObjectsOfType<UnityEngine.UI.Button> ().All (b => b.enabled));
	}

	[Fact]
	public void DraggingARowMovesItWithItsCopiesWrapsAndRenumbers ()
	{
		// Tile 2-2 starts in column 1, as the next test shows, and one step right puts each tile
		// 2-col into column col.
		Run ("click StartGame", DragRow2Right);
		for (int col = 1; col <= 3; col++) {
			Assert.Equal ("2-" + col, Visible (2, col).name);
			// Sorted row numbers of the three copies of each tile must be 2, 2 and 5: two copies
			// on row 2 and one on row 5.
			Assert.Equal (new[] { 2, 2, 5 }, Cells ("2-" + col).Select (c => c.curHLineNum).OrderBy (n => n));
		}
		AssertGridConsistent ();
		Assert.Contains ("Sound: SnapSound", TakeOutput ());
	}

	[Fact]
	public void ShortDragSnapsBackAndLongColumnDragWrapsUp ()
	{
		// A 100-pixel drag, under a third of the 324-pixel step between cells, leaves 2-2 in
		// column 1.
		Run ("click StartGame", "drag 960 540 100 0");
		Assert.Equal ("2-2", Visible (2, 1).name);
		AssertGridConsistent ();
		// Dragging column 1 up 270 pixels moves each tile up one row and wraps the top one to the
		// bottom: 2-2 goes from row 2 to 1, 3-1 from 3 to 2 and 1-1 from 1 to 3.
		Run ("drag 636 540 0 270");
		Assert.Equal (new[] { "2-2", "3-1", "1-1" }, new[] { Visible (1, 1).name, Visible (2, 1).name, Visible (3, 1).name });
		AssertGridConsistent ();
	}

	[Fact]
	public void TappingATileTurnsItAndItsCopiesAQuarter ()
	{
		Run ("click StartGame", TapTile11);
		// One tap brings curRotNum to 0 and the next to 1, and at 1 every copy stands at a z angle
		// of 270 degrees, a quarter turn.
		Assert.All (Cells ("1-1"), c => Assert.Equal (0, c.curRotNum));
		Run (TapTile11);
		Assert.All (Cells ("1-1"), c => Assert.Equal (1, c.curRotNum));
		Assert.All (Cells ("1-1"), c => Assert.Equal (270, c.transform.rotation.eulerAngles.z, 1));
	}

	[Fact]
	public void SolvingALevelSavesItCountsBonesAndShowsTheLevelEndMenu ()
	{
		Run ("click StartGame");
		Assert.True (Active ("Blink"));
		// Tapping tile 1-1 and then dragging row 2 solves level 1; the replay test below solves it
		// in the other order.
		Run (TapTile11, DragRow2Right);
		Assert.Equal (1, Achievements.GetLevelReached ());
		Assert.Contains ("Analytics: LevelEnd level=Level_1", TakeOutput ());
		Assert.False (Active ("Blink"));
		// Solving from zero bones gives 20, shown in BonesText, and the screenshot lands in the
		// persistent folder.
		Assert.Equal ("20", Text ("BonesText"));
		Assert.True (File.Exists (Path.Combine (Application.persistentDataPath, "MG_Screenshot.png")));
		Assert.False (Hidden ("Level End Menu"));
		Restart ();
		Assert.Equal (20, Achievements.GetBones ());
		// Row 1 goes once round, so tile 1-1 shows through its copy and all three turn on the solving tap.
		Run ("click StartGame", "click 1", DragRow2Right, DragRow1Right, DragRow1Right, DragRow1Right, TapTile11);
		// Output was cleared after the first solve, so the single match shows the replayed solve
		// is logged once, even with row 1 dragged three times.
		Assert.Single (Regex.Matches (TakeOutput (), "Analytics: LevelEnd"));
	}

	[Fact]
	public void ReplayReloadsTheLevelAndNextOpensTheFollowingOne ()
	{
		// Dragging before tapping solves level 1 too; Replay then reloads scene 1 with the end
		// menu hidden again.
		Run ("click StartGame", DragRow2Right, TapTile11, "click Replay");
		Assert.Equal ("1", Scene);
		Assert.True (Hidden ("Level End Menu"));
		Assert.Contains ("Analytics: LevelReplay level=Level_1", TakeOutput ());
		Run ("click Next");
		Assert.Equal ("2", Scene);
	}

	[Fact]
	public void NextAfterTheLastLevelGoesToLevelSelect ()
	{
		// Reaching 37 opens button 38; the test solves level 38 with the same drag and tap as
		// level 1.
		Achievements.SetLevelReached (37);
		Run ("click StartGame", "click 38", DragRow2Right, TapTile11, "click Next");
		Assert.Equal ("Select level", Scene);
	}

	[Fact]
	public void HelpCostsFortyBonesAndResumeClosesIt ()
	{
		// Exactly 40 bones pay for help and leave 0; the next test's 39 is one short.
		Achievements.SetBones (40);
		Run ("click StartGame", "click Help Eye");
		Assert.Equal (0, Achievements.GetBones ());
		// Hidden reads the isHidden animator flag, so true means hidden: paying shows the help
		// image and resume button and hides the eye and the need-more-bones panel.
		Assert.False (Hidden ("Help Image") || Hidden ("Button Resume"));
		Assert.True (Hidden ("Help Eye") && Hidden ("Need More Bones"));
		Run ("click Button Resume");
		Assert.True (Hidden ("Help Image") && Hidden ("Button Resume"));
		Assert.False (Hidden ("Help Eye"));
	}

	[Fact]
	public void HelpWithTooFewBonesAsksForMoreAndSkipClosesIt ()
	{
		Achievements.SetBones (39);
		Run ("click StartGame", "click Help Eye");
		Assert.Equal (39, Achievements.GetBones ());
		Assert.False (Hidden ("Need More Bones"));
		Assert.True (Hidden ("Help Image"));
		Run ("click Skip");
		Assert.True (Hidden ("Need More Bones"));
		Assert.False (Hidden ("Help Eye"));
	}

	[Fact]
	public void FinishedRewardedVideoGivesFiftyBones ()
	{
		Run ("click StartGame", "click Help Eye", "click WatchVideo");
		Assert.Equal (50, Achievements.GetBones ());
		Assert.Equal ("50", Text ("BonesText"));
		Assert.Contains ("Analytics: Appodeal_RewardedVideo showed=True", TakeOutput ());
	}

	[Fact]
	public void RewardedVideoThatFailsToLoadGivesNothing ()
	{
		Run ("click StartGame");
		// Appodeal is initialised again with only the interstitial type after the level opens, and
		// the test expects the rewarded video not to show: no bones and showed=False.
		Appodeal.initialize ("test", Appodeal.INTERSTITIAL);
		Run ("click WatchVideo");
		Assert.Equal (0, Achievements.GetBones ());
		Assert.Contains ("Analytics: Appodeal_RewardedVideo showed=False", TakeOutput ());
	}

	static int SeedFor (int draw)
	{
		// Searches upward from 0 for the first seed whose first System.Random draw in [0, 3)
		// equals draw; the upper bound is exclusive, so draw must be 0, 1 or 2 or the loop never
		// ends.
		int seed = 0;
		while (new System.Random (seed).Next (0, 3) != draw)
			seed++;
		return seed;
	}

	string OpenLevel3 (int draw)
	{
		// Escape leaves the current level for level select, and clearing the output makes the
		// returned text hold only what opening level 3 printed.
		Run ("key escape");
		TakeOutput ();
		// The seed fixes the draw made on opening level 3: 0 gives an interstitial, 1 the RateUs
		// prompt and 2 nothing, as the test below checks.
		UnityEngine.Random.InitState (SeedFor (draw));
		Run ("click 3");
		return TakeOutput ();
	}

	[Fact]
	public void LevelThreeOpensWithAnInterstitialARateUsPromptOrNothing ()
	{
		Achievements.SetLevelReached (2);
		Run ("click StartGame", "click 1");
		Assert.Contains ("Analytics: Appodeal_Interstitial showed=True", OpenLevel3 (0));
		Assert.False (Object.FindObjectOfType<RateUs> ());
		Assert.DoesNotContain ("Appodeal", OpenLevel3 (1));
		Assert.True (Object.FindObjectOfType<RateUs> ());
		Assert.DoesNotContain ("Appodeal", OpenLevel3 (2));
		Assert.False (Object.FindObjectOfType<RateUs> ());
		Achievements.SetGameRated ();
		OpenLevel3 (1);
		Assert.False (Object.FindObjectOfType<RateUs> ());
	}

	[Fact]
	public void ShareSendsTheScreenshotWithTheMessageInTheCurrentLanguage ()
	{
		Run ("click StartGame", "click Share");
		string sent = TakeOutput ();
		Assert.Contains ("EXTRA_STREAM, android.net.Uri.parse(file://" + Application.persistentDataPath + "/MG_Screenshot.png)", sent);
		Assert.Contains ("EXTRA_TEXT, I solved this level in", sent);
		Assert.Contains ("startActivity(", sent);
		// Two escapes reach the main menu, where ChangeLanguage switches to Russian before the
		// level opens again.
		Run ("key escape", "key escape", "click ChangeLanguage", "click StartGame", "click Share");
		Assert.Contains ("EXTRA_TEXT, У меня новое достижение", TakeOutput ());
	}

	[Fact]
	public void EscapeInALevelGoesBackToLevelSelect ()
	{
		Run ("click StartGame", "key escape");
		Assert.Equal ("Select level", Scene);
		Run ("click 1");
		// Holding escape for 3 seconds, 180 frames, still goes back only one scene, since the
		// stub's GetKeyDown is true only on the frame the key changes.
		HoldEscape (3);
		Assert.Equal ("Select level", Scene);
	}

	[Fact]
	public void CellsViewportIsSquareAndCentredAndCamerasFitThePlayZone ()
	{
		Run ("click StartGame");
		Cameras cameras = Object.FindObjectOfType<Cameras> ();
		// The cells camera takes a centred square of 972 pixels, three 324-pixel cells: x is (1920
		// - 972) / 2 = 474 and y is (1080 - 972) / 2 = 54.
		Rect rect = cameras.cellsCamera.rect;
		Assert.Equal (972, rect.width * Screen.width, 1);
		Assert.Equal (972, rect.height * Screen.height, 1);
		Assert.Equal (474, rect.x * Screen.width, 1);
		Assert.Equal (54, rect.y * Screen.height, 1);
		Assert.All (new[] { cameras.cellsCamera, cameras.mainCamera, cameras.guiCamera }, c => Assert.Equal (5.115f, c.orthographicSize, 3));
	}
}
