/*
 * Level selection screen. Awake marks the buttons according to saved progress. A level button, or
 * the device back key, fades the screen out and then loads the chosen level or the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour {

	int levelReached;
	Sprite LockSprite, QuestionMark;
	public List<Button> listOfButtons = new List<Button>();

	IEnumerator loadMainMenu(){
		
		float fadeTime = GameObject.Find("ScenesFadeController").GetComponent<ScenesFading>().beginFade(1);
		yield return new WaitForSeconds(fadeTime);
		
		SceneManager.LoadScene ("Main menu");
	}

	IEnumerator loadLevel(string levelName){
		
		float fadeTime = GameObject.Find("ScenesFadeController").GetComponent<ScenesFading>().beginFade(1);
		yield return new WaitForSeconds(fadeTime);

		SceneManager.LoadScene (levelName);
	}

	public void loadSelectedLevel(string levelName){
		if (SoundsControll.Instance)
			SoundsControll.Instance.PlayButton ();
		StartCoroutine (loadLevel (levelName));
	}
					
	void Update () {
		// The back key is handled only on Android and iOS builds, where Escape maps to the
		// hardware back button.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (SoundsControll.Instance)
					SoundsControll.Instance.PlayButton ();
				StartCoroutine (loadMainMenu ());
			}
		}
	}

	void Awake(){
		// Sprites assigned in the inspector are kept; only missing ones are loaded from Resources.
		if (!LockSprite)
			LockSprite = Resources.Load<Sprite> ("Sprites/Lock");
		if (!QuestionMark)
			QuestionMark = Resources.Load<Sprite> ("Sprites/QuestionMark");

		// Example: with levelReached 3 and 10 buttons, button 3 gets the question mark, buttons 4
		// to 9 are disabled and show the lock, and 0 to 2 stay as they are. The list needs an
		// entry at index levelReached.
		levelReached = Achievements.GetLevelReached();
		listOfButtons [levelReached].image.sprite = QuestionMark;
		for (int i = levelReached + 1; i < listOfButtons.Count; i++) {
			listOfButtons [i].enabled = false;
			listOfButtons [i].image.sprite = LockSprite;
		}
	}
}
