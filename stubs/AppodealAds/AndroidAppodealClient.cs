// Stand-in for the ad SDK's Android client: no ads are fetched. It keeps the listeners and the
// initialised types and, on show, calls the listeners back as a shown ad would, printing each step.
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Android
{
	public class AndroidAppodealClient : IAppodealAdsClient
	{
		int initialisedTypes;
		IInterstitialAdListener interstitialListener;
		IRewardedVideoAdListener rewardedVideoListener;

		public void initialize (string appKey, int adTypes)
		{
			initialisedTypes = adTypes;
		}

		public void show (int adTypes)
		{
			bool ready = (initialisedTypes & adTypes) == adTypes;
			if (adTypes == Appodeal.INTERSTITIAL) {
				Engine.Print ("Ad: interstitial " + (ready ? "shown and closed" : "failed to load"));
				if (!ready) {
					interstitialListener.onInterstitialFailedToLoad ();
					return;
				}
				interstitialListener.onInterstitialShown ();
				interstitialListener.onInterstitialClosed ();
			} else if (adTypes == Appodeal.REWARDED_VIDEO) {
				Engine.Print ("Ad: rewarded video " + (ready ? "shown, finished and closed" : "failed to load"));
				if (!ready) {
					rewardedVideoListener.onRewardedVideoFailedToLoad ();
					return;
				}
				rewardedVideoListener.onRewardedVideoShown ();
				rewardedVideoListener.onRewardedVideoFinished (1, "reward");
				rewardedVideoListener.onRewardedVideoClosed ();
			}
		}

		public void setTesting (bool test)
		{
		}

		public void disableLocationPermissionCheck ()
		{
		}

		public void setInterstitialCallbacks (IInterstitialAdListener listener)
		{
			interstitialListener = listener;
		}

		public void setRewardedVideoCallbacks (IRewardedVideoAdListener listener)
		{
			rewardedVideoListener = listener;
		}
	}
}
