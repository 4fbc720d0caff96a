using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test plays in a fresh folder (saved prefs, screenshots) from the main menu that the example host builds.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected const string DragRow2Right = "drag 960 540 270 0", DragRow1Right = "drag 960 864 270 0", TapTile11 = "tap 636 864";
	protected readonly StringWriter output = new StringWriter ();
	readonly string folder = Directory.CreateTempSubdirectory ().FullName;

	protected GameTest ()
	{
		Directory.SetCurrentDirectory (folder);
		Console.SetOut (output);
		Game.settleSeconds = 3;
		Game.Boot ();
	}

	public void Dispose ()
	{
		Directory.SetCurrentDirectory (AppContext.BaseDirectory);
		Directory.Delete (folder, true);
	}

	protected static void Run (params string[] commands)
	{
		foreach (string command in commands)
			Game.Run (command);
	}

	protected static void Restart ()
	{
		Application.Quit ();
		Game.Boot ();
	}

	/// <summary>A phone's back key held down for that long, then the usual frames after a command.</summary>
	protected static void HoldEscape (float seconds)
	{
		for (int i = 0; i < seconds * 60; i++)
			Engine.Frame (null, "escape");
		Run ("wait " + Game.settleSeconds);
	}

	protected string TakeOutput ()
	{
		string text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}

	protected static string Scene {
		get { return SceneManager.GetActiveScene ().name; }
	}

	protected static bool Active (string name)
	{
		return GameObject.Find (name);
	}

	protected static string Text (string name)
	{
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	protected static bool Hidden (string panel)
	{
		return GameObject.Find (panel).GetComponent<Animator> ().GetBool ("isHidden");
	}

	protected static CellInfo[] Cells (string name)
	{
		return UnityEngine.Object.FindObjectsOfType<CellInfo> ().Where (c => c.name == name).ToArray ();
	}

	protected static CellInfo Visible (int row, int col)
	{
		return UnityEngine.Object.FindObjectsOfType<CellInfo> ().Single (c => c.curHLineNum == row && c.curVLineNum == col);
	}

	/// <summary>Every cell sits where its numbers say, inside the plus shape of rows and columns 0..5.</summary>
	protected static void AssertGridConsistent ()
	{
		foreach (CellInfo c in UnityEngine.Object.FindObjectsOfType<CellInfo> ()) {
			Assert.Equal ((c.curVLineNum - 2) * Scenes.cellSize, c.transform.position.x, 2);
			Assert.Equal (-(c.curHLineNum - 2) * Scenes.cellSize, c.transform.position.y, 2);
			Assert.True (c.curHLineNum >= 1 && c.curHLineNum <= 3 || c.curVLineNum >= 1 && c.curVLineNum <= 3);
		}
	}
}
