/*
 * Internal interfaces for an SDK bridge: listeners receive string callbacks on SDK start and on ad
 * load, error or dismissal, while client interfaces start the SDK and drive interstitial and
 * banner ads.
 */
namespace SDK.Common
{
	internal interface ISDKListener
	{
		void onSuccess(string str);
		void onError(string str);
		
	}
	internal interface IAdListener
	{
		void onLoaded (string param);
		void onError (string param, string error);
		void onDismissed (string param);
	}
	internal interface IntertitialAdClient
	{
		void setAdListener();
		void loadAds(string param);
		void loadAndShowAds(string param);
		void showAds(string param);
		void showTest(string str);
		void addDeviceTest(string str);
	}
	internal interface BannerAdClient
	{
		void showBanner(int position);
		void hideBanner();
	}
	internal interface SDKClient
	{
		void startSDK();
		void exitApp();
		void showTest(string str);
		
	}
}
