/*
 * Android SDK client that starts the Java SDK with the current activity and an SDKListener proxy,
 * and forwards exit and test calls to the Java ads class.
 */
using SDK.Common;
using UnityEngine;

namespace SDK.Android
{
    class AndroidSDKClient : SDKClient
    {
        private AndroidJavaObject activity;
        private AndroidJavaClass sdk;
        private AndroidJavaClass ads;
        private ISDKListener listener;

		public AndroidSDKClient(ISDKListener listener)
        {
            this.listener = listener;
			AndroidJavaClass unityPlayer = new AndroidJavaClass(Utils.UnityActivityClassName);
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			sdk = new AndroidJavaClass(Utils.SDKClassName);
			ads = new AndroidJavaClass(Utils.AdsClassName);
        }

        public void startSDK()
        {
            // The listener is wrapped in an SDKListener so the Java side's success or error
            // callback reaches SDKControl's events.
            sdk.CallStatic("a", activity, 3, new SDKListener(listener));
        }

        public void exitApp()
        {
            ads.CallStatic("onBackPress", new object[]{activity});
        }

        public void showTest(string str)
        {
            ads.CallStatic("showTest", new object[]{activity, str});
        }
    }
}
