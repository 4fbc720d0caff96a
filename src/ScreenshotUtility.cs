/*
 * Saves a PNG screenshot, when a set key is released, to a Screenshots folder one level above the
 * data folder. Start creates the folder, Update watches the key, and a coroutine captures the
 * frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class ScreenshotUtility : MonoBehaviour {

	[Tooltip("Кнопка для захвата скриншота")]	
	public string keyToPress = "p";

	[Tooltip("Множитель для разрешения, например если нужен скриншот в размере 2048x1536, то ставим в эдиторе 1024x768 и resolutionModifier делаем = 2")]
	public int resolutionModifier = 1;

	[Tooltip("Префикс в названии файлов скриншотов")]
	public string prefix = "Screenshot";
	
	void Start () {
		if (!Directory.Exists(Application.dataPath+"/../Screenshots")) 
		{
			Directory.CreateDirectory (Application.dataPath + "/../Screenshots");
		}
	}

	void Update ()
	{
		if (Input.GetKeyUp (keyToPress))
		{
			StartCoroutine (TakeScreenshot());
		}
	}

	IEnumerator TakeScreenshot ()
	{
		// Waits for rendering to finish so the whole frame is captured.
		yield return new WaitForEndOfFrame ();

		// Hyphens replace colons so the name is valid; captures in the same second share a name.
		string dateTime = DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss");

		var filename = prefix + "_" + dateTime + ".png";

		Debug.Log (Application.dataPath+ "/../Screenshots/" + filename);
		Application.CaptureScreenshot(Application.dataPath + "/../Screenshots/" + filename, resolutionModifier); 
	}
}
