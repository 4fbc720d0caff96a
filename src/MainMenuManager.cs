/*
 * Main menu controller that applies saved audio and language settings and handles the menu
 * buttons. Start reads the MusicMute and SoundsMute preferences, applies them to the
 * BackgroundMusic and SoundsControll singletons, and activates the matching on or off image under
 * each settings button. The mute and language handlers flip the live setting, swap the button
 * images by inverting their active state, and save the result. The images therefore stay correct
 * only while exactly one image of each pair is active, as Start leaves them. Starting the game
 * fades the screen out first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {
	Animator MainMenu;
	public Button MusicOnOffButton, SoundsOnOffButton, ChangeLanguageButton;

	/// <summary>
	/// Mirrors the animator's ShowSettings bool so Update can tell whether the back key should
	/// close the panel or quit.
	/// </summary>
	bool showSettings = false;

	void Start(){
		MainMenu = GetComponent<Animator> ();

		bool muteMusic, muteSounds;
		// Any non-zero stored value means muted; a missing key reads as 0, which means unmuted.
		if (SPlayerPrefs.GetInt ("MusicMute", 0) != 0)
			muteMusic = true;
		else
			muteMusic = false;

		if (SPlayerPrefs.GetInt ("SoundsMute", 0) != 0)
			muteSounds = true;
		else
			muteSounds = false;

		BackgroundMusic.Instance.audioSource.mute = muteMusic;
		SoundsControll.Instance.mute_ = muteSounds;

		Transform musicOn = MusicOnOffButton.transform.FindChild ("Images/MusicOnImage");
		Transform musicOff = MusicOnOffButton.transform.FindChild ("Images/MusicOffImage");
		Transform audioOn = SoundsOnOffButton.transform.FindChild ("Images/SoundsOnImage");
		Transform audioOff = SoundsOnOffButton.transform.FindChild ("Images/SoundsOffImage");

		Transform languageEN = ChangeLanguageButton.transform.FindChild ("Images/LanguageEnImage");
		Transform languageRU = ChangeLanguageButton.transform.FindChild ("Images/LanguageRuImage");

		if (muteMusic) {
			musicOn.gameObject.SetActive (false);
			musicOff.gameObject.SetActive (true);
		}else{
			musicOn.gameObject.SetActive (true);
			musicOff.gameObject.SetActive (false);
		}

		if (muteSounds) {
			audioOn.gameObject.SetActive (false);
			audioOff.gameObject.SetActive (true);
		}else{
			audioOn.gameObject.SetActive (true);
			audioOff.gameObject.SetActive (false);
		}

		// If there is no LanguageManager, or its value is unexpected, the English image is shown.
		if (LanguageManager.Instance) {
			switch (LanguageManager.Instance.CurrentLanguage) {
				case LanguageManager.Language.EN:
					languageEN.gameObject.SetActive (true);
					languageRU.gameObject.SetActive (false);
				break;
				case LanguageManager.Language.RU:
					languageEN.gameObject.SetActive (false);
					languageRU.gameObject.SetActive (true);
				break;
				default:
					languageEN.gameObject.SetActive (true);
					languageRU.gameObject.SetActive (false);
				break;
			}
		}else{
			languageEN.gameObject.SetActive (true);
			languageRU.gameObject.SetActive (false);
		}
	}

	public void StartGame(){
		SoundsControll.Instance.PlayButton ();
		int lvlReached = Achievements.GetLevelReached ();
		// A player with no progress (level reached 0) goes straight to scene 1; anyone else lands
		// on level selection.
		if (lvlReached == 0)
			StartCoroutine (LoadFirstLevel ());
		else
			StartCoroutine (LoadSelectLevelScene ());
	}

	public void ShowSettings(){
		SoundsControll.Instance.PlayButton ();
		MainMenu.SetBool ("ShowSettings", true);
		showSettings = true;
	}

	public void HideSettings(){
		SoundsControll.Instance.PlayButton ();
		MainMenu.SetBool ("ShowSettings", false);
		showSettings = false;
	}
	
	public void OpenMyGallery(){
	}
	
	public void MuteMusic(){
		// The old mute value is read before flipping, and the saved flag is the new state, so
		// unmuting (true before) stores 0.
		bool muteMusic = BackgroundMusic.Instance.audioSource.mute;
		BackgroundMusic.Instance.audioSource.mute = !muteMusic;

		Transform musicOn = MusicOnOffButton.transform.FindChild ("Images/MusicOnImage");
		Transform musicOff = MusicOnOffButton.transform.FindChild ("Images/MusicOffImage");
		musicOn.gameObject.SetActive (!musicOn.gameObject.activeInHierarchy);
		musicOff.gameObject.SetActive (!musicOff.gameObject.activeInHierarchy);

		if (muteMusic)
			SPlayerPrefs.SetInt ("MusicMute", 0);
		else
			SPlayerPrefs.SetInt ("MusicMute", 1);
		
		SoundsControll.Instance.PlayButton ();
	}
	
	public void MuteSounds(){
		bool muteSounds = SoundsControll.Instance.mute_;
		SoundsControll.Instance.mute_ = !muteSounds;

		Transform audioOn = SoundsOnOffButton.transform.FindChild ("Images/SoundsOnImage");
		Transform audioOff = SoundsOnOffButton.transform.FindChild ("Images/SoundsOffImage");
		audioOn.gameObject.SetActive (!audioOn.gameObject.activeInHierarchy);
		audioOff.gameObject.SetActive (!audioOff.gameObject.activeInHierarchy);
		
		if (muteSounds)
			SPlayerPrefs.SetInt ("SoundsMute", 0);
		else
			SPlayerPrefs.SetInt ("SoundsMute", 1);
		
		SoundsControll.Instance.PlayButton ();
	}

	public void ChangeLanguage(){
		Transform languageEN = ChangeLanguageButton.transform.FindChild ("Images/LanguageEnImage");
		Transform languageRU = ChangeLanguageButton.transform.FindChild ("Images/LanguageRuImage");
		languageEN.gameObject.SetActive (!languageEN.gameObject.activeInHierarchy);
		languageRU.gameObject.SetActive (!languageRU.gameObject.activeInHierarchy);
				
		// The language is switched before SetText re-applies the item texts, so the refresh reads
		// strings in the new language.
		if (LanguageManager.Instance) {
			LanguageManager.Instance.ChangeLanguage ();
		}
		SetText setText = GameObject.Find ("SetText").GetComponent<SetText> ();
		if (setText)
			setText.setTextForItems ();

		SoundsControll.Instance.PlayButton ();		
	}
	
	IEnumerator LoadFirstLevel(){
		
		float fadeTime = GameObject.Find("ScenesFadeController").GetComponent<ScenesFading>().beginFade(1);
		yield return new WaitForSeconds(fadeTime);
		
		SceneManager.LoadScene ("1");
	}
	
	IEnumerator LoadSelectLevelScene(){
		
		float fadeTime = GameObject.Find("ScenesFadeController").GetComponent<ScenesFading>().beginFade(1);
		yield return new WaitForSeconds(fadeTime);
		
		SceneManager.LoadScene ("Select level");
	}
	
	void Update () {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				// On Android and iOS the back key first closes an open settings panel, and quits
				// only from the plain menu.
				if (showSettings) {
					HideSettings ();
				}else
					Application.Quit ();
			}
		}
	}
}
