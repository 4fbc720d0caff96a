// Stand-in for the ad SDK's interfaces: the client that the static API calls and the listeners it calls back.
namespace AppodealAds.Unity.Common
{
	public interface IAppodealAdsClient
	{
		void initialize (string appKey, int adTypes);
		void show (int adTypes);
		void setTesting (bool test);
		void disableLocationPermissionCheck ();
		void setInterstitialCallbacks (IInterstitialAdListener listener);
		void setRewardedVideoCallbacks (IRewardedVideoAdListener listener);
	}

	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded ();
		void onInterstitialFailedToLoad ();
		void onInterstitialShown ();
		void onInterstitialClicked ();
		void onInterstitialClosed ();
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded ();
		void onRewardedVideoFailedToLoad ();
		void onRewardedVideoShown ();
		void onRewardedVideoFinished (int amount, string name);
		void onRewardedVideoClosed ();
	}
}
