/*
 * Drives the end-of-level screen: it shows the menu, hides the help eye, turns a bones particle
 * effect on or off, and moves to the next level or replays the current one. Scene names are level
 * numbers, so both moves parse the active scene name as an integer. Each move starts a full-screen
 * fade through ScenesFading and loads the target scene once the returned fade time has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class LevelEnd : MonoBehaviour {

	public Animator LevelEndMenu;
	public Animator HelpEye;
	public GameObject BonesParticle;
	
	public void Awake () {
		// BonesParticle is not looked up by name, so it must be assigned before Awake runs; it
		// starts inactive.
		BonesParticle.SetActive (false);
		LevelEndMenu = GameObject.Find ("Level End Menu").GetComponent<Animator>();
		HelpEye = GameObject.Find ("Help Eye").GetComponent<Animator> ();
	}	
	
	public void ShowMenu()
	{
		LevelEndMenu.SetBool("isHidden", false);
		HelpEye.SetBool("isHidden", true);
		DisableBonesParticle ();
	}
	
	public void EnableBonesParticle(){
		HelpEye.SetBool("isHidden", true);
		BonesParticle.SetActive (true);
	}
	
	public void DisableBonesParticle(){
		BonesParticle.SetActive (false);
	}
	
	public void NextLevel(){
		StartCoroutine (LoadNextLevel ());
	}
	
	public void ReplayLevel(){
		if (SoundsControll.Instance)
			SoundsControll.Instance.PlayButton ();	
		Analytics.CustomEvent ("LevelReplay", new Dictionary<string, object> {
			{ "level", "Level_"+SceneManager.GetActiveScene().name }
		});

		StartCoroutine (ReplayThisLevel ());
	}
	
	IEnumerator LoadNextLevel(){
		if (SoundsControll.Instance)
			SoundsControll.Instance.PlayButton ();	
		// beginFade(1) darkens the screen and returns how long that takes; waiting that long keeps
		// the load from cutting the fade short.
		float fadeTime = GameObject.Find("ScenesFadeController").GetComponent<ScenesFading>().beginFade(1);
		yield return new WaitForSeconds(fadeTime);

		// Level 38 leads back to level selection, and any other number n loads scene n+1, for
		// example 12 to 13. A scene name that is not a number makes Convert.ToInt32 throw.
		if (Convert.ToInt32 (SceneManager.GetActiveScene ().name) == 38)
		{
			SceneManager.LoadScene ("Select level");
			
		}else
			SceneManager.LoadScene ((Convert.ToInt32 (SceneManager.GetActiveScene().name) + 1).ToString());
	}
	
	IEnumerator ReplayThisLevel(){
		if (SoundsControll.Instance)
			SoundsControll.Instance.PlayButton ();	
		float fadeTime = GameObject.Find("ScenesFadeController").GetComponent<ScenesFading>().beginFade(1);
		yield return new WaitForSeconds(fadeTime);
		
		SceneManager.LoadScene (Convert.ToInt32 (SceneManager.GetActiveScene().name).ToString());
	}
}
