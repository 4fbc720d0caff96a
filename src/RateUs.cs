/*
 * Buttons of the rate prompt. Each choice logs a RateUs analytics event with a rated flag, and
 * RateNow also records the rating through Achievements and opens the game's store page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class RateUs : MonoBehaviour {

	public void RateLater(){
		Analytics.CustomEvent ("RateUs", new Dictionary<string, object> {
			{ "rated", false }
		});
	}
	
	public void RateNow(){
		Analytics.CustomEvent ("RateUs", new Dictionary<string, object> {
			{ "rated", true }
		});

		Achievements.SetGameRated ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.BelbeRia.MonstersGalleryPuzzle");
	}
	
	/// <summary>
	/// Calls the inherited static Object.Destroy on this component's own game object, which removes
	/// the prompt.
	/// </summary>
	public void Destroy(){
		Destroy (gameObject);
	}
}
