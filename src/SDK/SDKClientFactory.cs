/*
 * Chooses the client behind each control class. Every method returns a new Android client, which
 * builds AndroidJavaClass objects in its constructor and so relies on the Android Java bridge.
 */
using SDK.Common;

namespace SDK
{
    /// <summary>
    /// Run in Android here
    /// </summary>
    class SDKClientFactory
    {
		internal static SDKClient GetISDKClient(ISDKListener listener)
		{
            return new SDK.Android.AndroidSDKClient(listener);
        }

		internal static IntertitialAdClient GetIAdClient(IAdListener listener)
        {
            return new SDK.Android.AndroidInterstitialAdClient(listener);
        }

        internal static BannerAdClient GetIAdBannerClient()
        {
            return new SDK.Android.AndroidBannerAdClient();
        }
    }
}
