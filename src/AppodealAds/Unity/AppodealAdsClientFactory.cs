/*
 * Supplies the ads client, always building the Android implementation whatever the running
 * platform.
 */
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity
{
    internal class AppodealAdsClientFactory
    {
        internal static IAppodealAdsClient GetAppodealAdsClient()
        {
            return new AppodealAds.Unity.Android.AndroidAppodealClient();
        }
    }
}
