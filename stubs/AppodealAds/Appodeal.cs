// Stand-in for the ad SDK's static API. Every call goes to the one client that the game's
// AppodealAdsClientFactory builds.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		public const int INTERSTITIAL = 1;
		public const int REWARDED_VIDEO = 2;

		static IAppodealAdsClient client;

		static IAppodealAdsClient getInstance ()
		{
			if (client == null)
				client = AppodealAdsClientFactory.GetAppodealAdsClient ();
			return client;
		}

		public static void initialize (string appKey, int adTypes)
		{
			getInstance ().initialize (appKey, adTypes);
		}

		public static void show (int adTypes)
		{
			getInstance ().show (adTypes);
		}

		public static void setTesting (bool test)
		{
			getInstance ().setTesting (test);
		}

		public static void disableLocationPermissionCheck ()
		{
			getInstance ().disableLocationPermissionCheck ();
		}

		public static void setInterstitialCallbacks (IInterstitialAdListener listener)
		{
			getInstance ().setInterstitialCallbacks (listener);
		}

		public static void setRewardedVideoCallbacks (IRewardedVideoAdListener listener)
		{
			getInstance ().setRewardedVideoCallbacks (listener);
		}
	}
}
