/*
 * Android interstitial client. Each method is a static call on the Java ads class named in Utils
 * that passes the placement string and the current activity. Load results come back through the
 * AdListener proxy built in setAdListener.
 */
using SDK.Common;
using UnityEngine;

namespace SDK.Android
{
    class AndroidInterstitialAdClient : IntertitialAdClient
    {
        private AndroidJavaObject activity;
        private AndroidJavaClass ads;
        private AndroidJavaClass adSetting;
        private IAdListener listener;

        public AndroidInterstitialAdClient(IAdListener listener)
        {
            this.listener = listener;
            AndroidJavaClass unityPlayer = new AndroidJavaClass(Utils.UnityActivityClassName);
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			ads = new AndroidJavaClass(Utils.AdsClassName);
			adSetting = new AndroidJavaClass(Utils.AdSettingClassName);
        }

        public void setAdListener()
        {
            // Each call registers a new proxy around the stored listener; without this call the
            // Java side has no listener through which to raise the C# events.
            ads.CallStatic("setAdListener", new AdListener(listener));
        }

        public void loadAds(string param)
        {
            ads.CallStatic("loadAds", param, activity);
        }

        public void loadAndShowAds(string param)
        {
            ads.CallStatic("loadAndShowAds", param, activity);
        }

        public void showAds(string param)
        {
            ads.CallStatic("showAds", param, activity);
        }

        public void showTest(string str)
        {
            // Here the activity comes first, unlike in the load and show calls; the argument order
            // must match the Java method's signature.
            ads.CallStatic("showTest", activity, str);
        }

        public void addDeviceTest(string str)
        {
            adSetting.CallStatic("addTestDevice", str);
        }
    }
}
