/*
 * Builds each scene's objects in code when the Engine loads that scene by name, filling the
 * scripts' fields as an inspector would. Register maps the menu, the level list, the levels "1" to
 * "38" and the rate-us prefab to builder methods. Small helpers create named objects, buttons,
 * labels, icon pairs and animated panels. The level builder lays out a 3x3 board of cells, each
 * with wrapped copies, and four edge triggers around it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using belvoZa;

/// <summary>
/// The scenes and the rate-us prefab, built in code with the names, tags and inspector values that the scripts look up.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Cell spacing in world units: the cell at row r, column c sits at ((c-2)*3.41, -(r-2)*3.41),
	/// so row 1, column 1 is at (-3.41, 3.41) and the centre cell is at the origin.
	/// </summary>
	public const float cellSize = 3.41f;

	public static void Register ()
	{
		Engine.RegisterScene ("Main menu", MainMenu);
		Engine.RegisterScene ("Select level", SelectLevel);
		// All 38 levels share the Level builder, so every level gets the same board.
		for (int i = 1; i <= 38; i++)
			Engine.RegisterScene (i.ToString (), Level);
		Engine.RegisterPrefab ("Prefabs/CanvasRateUs", RateUsCanvas);
	}

	static GameObject Make (string name, Transform parent, params Type[] types)
	{
		GameObject g = new GameObject (name, types);
		// A null parent leaves the object at the root of the scene.
		g.transform.parent = parent;
		return g;
	}

	static Button MakeButton (string name, UnityAction onClick, Transform parent = null)
	{
		Button button = Make (name, parent, typeof(Image), typeof(Button)).GetComponent<Button> ();
		// A null action gives a button with no listener, as ComingSoon uses.
		if (onClick != null)
			button.onClick.AddListener (onClick);
		return button;
	}

	static Text MakeText (string name, Transform parent)
	{
		return Make (name, parent, typeof(Text)).GetComponent<Text> ();
	}

	static TextItem Label (Button button, string key)
	{
		// The label text becomes a child of the button, named after the button with "Text"
		// appended, and is paired with the given text key.
		return new TextItem { GUI_Text = MakeText (button.name + "Text", button.transform), name = key };
	}

	static Button Icons (Button button, string on, string off)
	{
		// The two images go under an "Images" child, on first and off second.
		Transform images = Make ("Images", button.transform).transform;
		Make (on, images, typeof(Image));
		Make (off, images, typeof(Image));
		return button;
	}

	static Animator Panel (string name, bool hidden, UnityAction onClick = null)
	{
		// With an action the panel is also a button, so it can be clicked by name; isHidden is set
		// before the scene wakes.
		Animator panel = (onClick == null ? Make (name, null) : MakeButton (name, onClick).gameObject).AddComponent<Animator> ();
		panel.SetBool ("isHidden", hidden);
		return panel;
	}

	/// <summary>
	/// Each call creates a new root object holding just this one component.
	/// </summary>
	static T Single<T> (string name) where T : Component, new()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	static void MainMenu ()
	{
		Single<Camera> ("Main Camera");
		GameObject menu = new GameObject ("Menu", typeof(Animator), typeof(MainMenuManager));
		MainMenuManager manager = menu.GetComponent<MainMenuManager> ();
		// The manager's methods are bound as listeners before any of its Awake or Start has run.
		manager.MusicOnOffButton = Icons (MakeButton ("MuteMusic", manager.MuteMusic, menu.transform), "MusicOnImage", "MusicOffImage");
		manager.SoundsOnOffButton = Icons (MakeButton ("MuteSounds", manager.MuteSounds, menu.transform), "SoundsOnImage", "SoundsOffImage");
		manager.ChangeLanguageButton = Icons (MakeButton ("ChangeLanguage", manager.ChangeLanguage, menu.transform), "LanguageEnImage", "LanguageRuImage");
		Single<SetText> ("SetText").items = new TextItem[] {
			Label (MakeButton ("StartGame", manager.StartGame, menu.transform), "play"),
			Label (MakeButton ("ShowSettings", manager.ShowSettings, menu.transform), "settings"),
			Label (MakeButton ("HideSettings", manager.HideSettings, menu.transform), "back"),
			Label (manager.MusicOnOffButton, "music"),
			Label (manager.SoundsOnOffButton, "sounds"),
			Label (manager.ChangeLanguageButton, "language"),
			Label (MakeButton ("OpenMyGallery", manager.OpenMyGallery, menu.transform), "gallery")
		};
		new GameObject ("BackgroundMusic", typeof(AudioSource), typeof(BackgroundMusic));
		SoundsControll sounds = Single<SoundsControll> ("SoundsControll");
		sounds.snapAudioSource_ = Make ("SnapSound", sounds.transform, typeof(AudioSource)).GetComponent<AudioSource> ();
		sounds.buttonAudioSource_ = Make ("ButtonSound", sounds.transform, typeof(AudioSource)).GetComponent<AudioSource> ();
		sounds.bonesAudioSource_ = Make ("BonesSound", sounds.transform, typeof(AudioSource)).GetComponent<AudioSource> ();
		Single<LanguageManager> ("LanguageManager");
		Single<ScenesFading> ("ScenesFadeController");
		GameObject info = new GameObject ("Info", typeof(RectTransform), typeof(Info));
		MakeText ("Text_WidthHeight", info.transform);
		MakeText ("Text_dpi", info.transform);
		Single<ScreenshotUtility> ("ScreenshotUtility");
		// Loads the prefab path that Register maps to RateUsCanvas.
		Single<TestRateUsMenu> ("TestRateUsMenu").rateUsPrefab = Resources.Load ("Prefabs/CanvasRateUs") as GameObject;
	}

	static void SelectLevel ()
	{
		Single<Camera> ("Main Camera");
		LoadLevel loader = Single<LoadLevel> ("LoadLevel");
		for (int i = 1; i <= 38; i++) {
			string level = i.ToString ();
			// level is copied inside the loop so each lambda keeps its own number; capturing i
			// directly would make every button load "39", the value i has once the loop ends.
			loader.listOfButtons.Add (MakeButton (level, () => loader.loadSelectedLevel (level)));
		}
		// ComingSoon is added to the list with no click action.
		loader.listOfButtons.Add (MakeButton ("ComingSoon", null));
		Single<ScenesFading> ("ScenesFadeController");
	}

	static Camera MakeCamera (string name)
	{
		Camera camera = Single<Camera> (name);
		// Every camera starts at z = -10, behind the board at z = 0.
		camera.transform.position = new Vector3 (0, 0, -10);
		return camera;
	}

	static void Level ()
	{
		Cameras cameras = Single<Cameras> ("Cameras");
		cameras.mainCamera = MakeCamera ("Main Camera");
		cameras.guiCamera = MakeCamera ("GUI Camera");
		cameras.cellsCamera = MakeCamera ("Cells Camera");
		cameras.cellsCamera.gameObject.tag = "CellsCamera";
		cameras.playZoneHeightInPixels = 1023;
		cameras.pixelsPerUnit = 100;
		MyAdvertisement ads = Single<MyAdvertisement> ("MyAdvertisement");

		GameObject controller = new GameObject ("GameController", typeof(GameController), typeof(LevelEnd), typeof(SocialShareComponent), typeof(HelpComponent));
		GameController game = controller.GetComponent<GameController> ();
		// Both moving and turning are allowed from the start of a level.
		game.canMove = game.canRotate = true;
		// Each trigger box is 100 units wide: the first spans x from -110.23 to -10.23, so with a
		// cell's half size of 1.705 it only touches a cell whose centre is left of -8.525, past
		// column 0 at -6.82. The others work alike on their sides.
		Trigger (controller, ReplacePlace.Right, -60.23f, 0);
		Trigger (controller, ReplacePlace.Left, 63.64f, 0);
		Trigger (controller, ReplacePlace.Bottom, 0, 60.23f);
		Trigger (controller, ReplacePlace.Top, 0, -63.64f);
		LevelEnd levelEnd = controller.GetComponent<LevelEnd> ();
		HelpComponent help = controller.GetComponent<HelpComponent> ();
		levelEnd.BonesParticle = new GameObject ("BonesParticle");

		MakeText ("BonesText", Single<Bones> ("Bones").transform).fontSize = 90;
		Transform menu = Panel ("Level End Menu", true).transform;
		MakeButton ("Next", levelEnd.NextLevel, menu);
		MakeButton ("Replay", levelEnd.ReplayLevel, menu);
		MakeButton ("Share", controller.GetComponent<SocialShareComponent> ().Share, menu);
		Panel ("Help Eye", false, help.ShowHelpImage);
		Panel ("Button Resume", true, help.HideHelpImage);
		// The help image is created at the root first and then moved under a new "Help Images"
		// object.
		Panel ("Help Image", true).transform.parent = new GameObject ("Help Images", typeof(RectTransform)).transform;
		Transform needMore = Panel ("Need More Bones", true).transform;
		MakeButton ("Skip", help.SkipNeedMoreBonesMenu, needMore);
		MakeButton ("WatchVideo", ads.ShowRewardedVideo, needMore);
		new GameObject ("Blink");
		Single<ScenesFading> ("ScenesFadeController");

		// Row 2 starts shifted left by one cell and tile 1-1 turned three quarters: a drag and a tap solve it.
		for (int row = 1; row <= 3; row++)
			for (int col = 1; col <= 3; col++) {
				// For row 2, col % 3 + 1 maps positions 1, 2, 3 to tiles 2, 3, 1, so tile 2-2
				// shows in the first column.
				int tileCol = row == 2 ? col % 3 + 1 : col;
				int turn = row == 1 && col == 1 ? 3 : 0;
				// Each position gets two wrapped copies first, one three columns away (1 to 4, 2
				// to 5, 3 to 0) and one three rows away, then the visible cell.
				Cell (row, tileCol, turn, row, col < 3 ? col + 3 : col - 3);
				Cell (row, tileCol, turn, row < 3 ? row + 3 : row - 3, col);
				GameObject visible = Cell (row, tileCol, turn, row, col);
				// Only the visible turned cell gets DestroyBlink, not its copies.
				if (turn != 0)
					visible.AddComponent<DestroyBlink> ();
			}
	}

	static void Trigger (GameObject controller, ReplacePlace place, float x, float y)
	{
		GameObject trigger = Make ("Trigger" + place, controller.transform, typeof(BoxCollider2D), typeof(TriggerForCells));
		trigger.transform.position = new Vector3 (x, y, 0);
		trigger.GetComponent<BoxCollider2D> ().size = new Vector2 (100, 100);
		// Marked as a trigger so the Engine checks it against every non-trigger box, the cells
		// included.
		trigger.GetComponent<BoxCollider2D> ().isTrigger = true;
		trigger.GetComponent<TriggerForCells> ().replacePlace = place;
	}

	static GameObject Cell (int tileRow, int tileCol, int turn, int row, int col)
	{
		// The name is the home tile's row and column, so the three cells built for one position
		// share a name.
		GameObject cell = new GameObject (tileRow + "-" + tileCol, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(CellInfo));
		cell.tag = "Cell";
		cell.transform.position = new Vector3 ((col - 2) * cellSize, -(row - 2) * cellSize, 0);
		// Turns go in steps of -90 degrees about z: turn 3 gives -270, which ends at the same
		// orientation as +90.
		cell.transform.rotation = Quaternion.AngleAxis (-90 * turn, Vector3.forward);
		cell.GetComponent<BoxCollider2D> ().size = new Vector2 (cellSize, cellSize);
		CellInfo info = cell.GetComponent<CellInfo> ();
		// hLineNum and vLineNum hold the tile's home row and column; the cur fields hold its
		// current row, column and quarter turns.
		info.hLineNum = tileRow;
		info.vLineNum = tileCol;
		info.curHLineNum = row;
		info.curVLineNum = col;
		info.curRotNum = turn;
		// The Picture child draws with sorting order 1, above the cell's own renderer at 0.
		Make ("Picture", cell.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer> ().sortingOrder = 1;
		return cell;
	}

	static GameObject RateUsCanvas ()
	{
		GameObject canvas = new GameObject ("CanvasRateUs", typeof(RateUs), typeof(RateUsMenu));
		RateUs rateUs = canvas.GetComponent<RateUs> ();
		// Each rate button runs its own action first and then Destroy, since listeners run in the
		// order they were added.
		MakeButton ("RateNow", rateUs.RateNow, canvas.transform).onClick.AddListener (rateUs.Destroy);
		MakeButton ("RateLater", rateUs.RateLater, canvas.transform).onClick.AddListener (rateUs.Destroy);
		return canvas;
	}
}
