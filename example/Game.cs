/*
 * Drives the game from text commands read one per line from standard input, turning each into a
 * button click, a touch, a key press, a wait or a printout of the screen. Boot must run first: it
 * resets the Engine, registers the scene builders and loads the menu. After each click, tap, drag
 * or key, Run plays settleSeconds of frames so that scene changes and coroutines finish before the
 * next command.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: starts at "Main menu", hands in the player's commands as input and runs the frames.
/// </summary>
public static class Game
{
	/// <summary>
	/// Frames played after each input command, at 60 per second: 3 seconds gives 180 frames.
	/// </summary>
	public static float settleSeconds = 3;

	public static void Main ()
	{
		Boot ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Run (line);
		if (!Engine.quit)
			Application.Quit ();
	}

	public static void Boot ()
	{
		Engine.Reset ();
		Scenes.Register ();
		Engine.Load ("Main menu");
		Frames (settleSeconds);
	}

	public static void Run (string line)
	{
		string[] words = line.Trim ().Split (' ');
		// Every word after the command becomes a number, and one that does not parse becomes 0:
		// "drag 10 x 5 5" gives 10, 0, 5, 5.
		float[] numbers = words.Skip (1).Select (w => float.TryParse (w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0).ToArray ();
		switch (words [0]) {
		case "click":
			// Everything after "click" is the object name, so names with spaces such as "Help Eye"
			// are kept whole.
			Click (line.Trim ().Substring (5).Trim ());
			break;
		case "tap":
			Touch (numbers [0], numbers [1], 0, 0);
			break;
		case "drag":
			Touch (numbers [0], numbers [1], numbers [2], numbers [3]);
			break;
		case "key":
			// The key is held for this one frame only, because the settle frames that follow pass
			// no key.
			Engine.Frame (null, words [1]);
			break;
		// wait and show return before the settle frames, so they add no extra time.
		case "wait":
			Frames (numbers [0]);
			return;
		case "show":
			Console.Write (Show ());
			return;
		default:
			Console.WriteLine ("Commands: click NAME, tap X Y, drag X Y DX DY, key K, wait S, show");
			return;
		}
		Frames (settleSeconds);
	}

	static void Frames (float seconds)
	{
		// The count is seconds times 60, rounded: 0.5 gives 30 frames. The loop stops early once
		// the game quits.
		for (int i = 0; i < Mathf.RoundToInt (seconds * 60) && !Engine.quit; i++)
			Engine.Frame ();
	}

	static void Click (string name)
	{
		GameObject target = GameObject.Find (name);
		Button button = target ? target.GetComponent<Button> () : null;
		// A button that is not enabled is skipped without a message; Show lists such buttons as
		// locked.
		if (!button)
			Console.WriteLine ("No button " + name + " on this screen");
		else if (button.enabled)
			button.onClick.Invoke ();
	}

	static void Touch (float x, float y, float dx, float dy)
	{
		// A drag moves at most 10 units per frame along its longer axis: drag 0 0 25 -5 takes
		// ceil(2.5) = 3 moves of (8.33, -1.67). A tap has no moves, only Began and Ended at one
		// point.
		int steps = (int)Math.Ceiling (Math.Max (Math.Abs (dx), Math.Abs (dy)) / 10);
		TouchFrame (TouchPhase.Began, x, y, 0, 0);
		for (int i = 1; i <= steps; i++)
			TouchFrame (TouchPhase.Moved, x + dx * i / steps, y + dy * i / steps, dx / steps, dy / steps);
		TouchFrame (TouchPhase.Ended, x + dx, y + dy, 0, 0);
	}

	static void TouchFrame (TouchPhase phase, float x, float y, float dx, float dy)
	{
		Engine.Frame (new Touch { phase = phase, position = new Vector2 (x, y), deltaPosition = new Vector2 (dx, dy), deltaTime = Time.deltaTime });
	}

	public static string Show ()
	{
		StringBuilder screen = new StringBuilder ("scene: " + SceneManager.GetActiveScene ().name + "\n");
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text> ())
			screen.AppendLine ("text " + text.name + ": " + text.text);
		foreach (Animator panel in UnityEngine.Object.FindObjectsOfType<Animator> ())
			screen.AppendLine (panel.name == "Menu" ? "settings: " + (panel.GetBool ("ShowSettings") ? "shown" : "hidden") : "panel " + panel.name + ": " + (panel.GetBool ("isHidden") ? "hidden" : "shown"));
		foreach (Image icon in UnityEngine.Object.FindObjectsOfType<Image> ().Where (i => !i.GetComponent<Button> ()))
			screen.AppendLine ("icon " + icon.name);
		screen.AppendLine ("buttons: " + string.Join (", ", UnityEngine.Object.FindObjectsOfType<Button> ().Select (b => b.name + (b.image.sprite ? " " + b.image.sprite.name : "") + (b.enabled ? "" : " locked"))));
		if (BackgroundMusic.Instance)
			screen.AppendLine ("music: " + (BackgroundMusic.Instance.audioSource.mute ? "muted" : "on") + ", sounds: " + (SoundsControll.Instance.mute_ ? "muted" : "on"));
		// Only cells on positions 1 to 3 in both directions count, which leaves out the wrapped
		// copies built beside the board; each row lists its cells by column.
		CellInfo[] cells = UnityEngine.Object.FindObjectsOfType<CellInfo> ().Where (c => c.curHLineNum >= 1 && c.curHLineNum <= 3 && c.curVLineNum >= 1 && c.curVLineNum <= 3).ToArray ();
		for (int row = 1; row <= 3 && cells.Length > 0; row++)
			screen.AppendLine ("board row " + row + ": " + string.Join (" ", cells.Where (c => c.curHLineNum == row).OrderBy (c => c.curVLineNum).Select (c => c.name + (c.curRotNum == 0 ? "" : " turned " + c.curRotNum))));
		if (UnityEngine.Object.FindObjectOfType<RateUs> ())
			screen.AppendLine ("rate-us prompt open (RateNow, RateLater)");
		return screen.ToString ();
	}
}
