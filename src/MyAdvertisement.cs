using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.Analytics;

/// <summary>
/// One object receives both the rewarded video and interstitial callbacks.
/// </summary>
public class MyAdvertisement : MonoBehaviour, IRewardedVideoAdListener, IInterstitialAdListener {

	bool testing = false;
	Bones bonesScript;
	string appKey = "YOUR_APPODEAL_APP_KEY";
	int bonesCountForRewardedVideo = 50;

	void Start () {
		// Needs a Bones component in the scene, or granting the reward fails.
		bonesScript = FindObjectOfType<Bones> ();
		Init ();
	}

	public void Init(){
		// Testing mode and callbacks are set before initialize, for both ad types requested
		// together.
		Appodeal.setTesting(testing);
		Appodeal.disableLocationPermissionCheck();
		// Rewarded video
		Appodeal.setRewardedVideoCallbacks(this);
		// Interstitial ads
		Appodeal.setInterstitialCallbacks (this);
		// Initialize Appodeal SDK
		Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
	}	

	public void ShowRewardedVideo(){
		Appodeal.show (Appodeal.REWARDED_VIDEO);
	}

	public void ShowInterstitial(){
		Appodeal.show (Appodeal.INTERSTITIAL);
	}
	
	/// <summary>
	/// Grants 50 bones through the same counter used for spending.
	/// </summary>
	IEnumerator VideoFinished(){
		bonesScript.AddBones (bonesCountForRewardedVideo);
		while (bonesScript.IsRun())
			yield return null;
	}
	
	// Called when ad is received
	public void onInterstitialLoaded() {
	}
	// Called when ad failed to receive
	public void onInterstitialFailedToLoad() {
		// Load failure is reported as showed = false. A closed ad is reported as showed = true.
		Analytics.CustomEvent ("Appodeal_Interstitial", new Dictionary<string, object> {
			{ "showed", false }
		});
	}
	// Called when ad opened
	public void onInterstitialShown() {
	}
	// Called when ad is clicked
	public void onInterstitialClicked() {
	}
	// Called when ad is closed
	public void onInterstitialClosed() {
		Analytics.CustomEvent ("Appodeal_Interstitial", new Dictionary<string, object> {
			{ "showed", true }
		});
	}

	// Called when video is received
	public void onRewardedVideoLoaded() {
	}
	// Called when video failet to receive
	public void onRewardedVideoFailedToLoad() {
		Analytics.CustomEvent ("Appodeal_RewardedVideo", new Dictionary<string, object> {
			{ "showed", false }
		});
	}
	// Called when vedio opened
	public void onRewardedVideoShown() {
	}
	// Called when video is closed
	public void onRewardedVideoClosed() {
	}
	// Called when video is finished
	public void onRewardedVideoFinished(int amount, string name) {
		Analytics.CustomEvent ("Appodeal_RewardedVideo", new Dictionary<string, object> {
			{ "showed", true }
		});
		StartCoroutine (VideoFinished());
	}
}
