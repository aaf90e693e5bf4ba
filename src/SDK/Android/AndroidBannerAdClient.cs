/*
 * Android banner client that forwards show and hide requests as static calls on the Java ads
 * class, always passing the current Unity activity.
 */
using UnityEngine;
using SDK.Common;

namespace SDK.Android
{
	class AndroidBannerAdClient : BannerAdClient
    {
        private AndroidJavaObject activity;
        private AndroidJavaClass ads;

        public AndroidBannerAdClient()
        {
			AndroidJavaClass unityPlayer = new AndroidJavaClass(Utils.UnityActivityClassName);
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			ads = new AndroidJavaClass(Utils.AdsClassName);
        }

		/// <summary>
		/// Explicit interface implementation, so these methods can be reached only through a
		/// BannerAdClient reference.
		/// </summary>
		void BannerAdClient.showBanner(int position)
        {
			ads.CallStatic("showBanner", activity, position);
        }

        void BannerAdClient.hideBanner()
        {
			ads.CallStatic("hideBanner", activity);
        }
    }
}
