/*
 * Splash-scene startup: starts the SDK, wires interstitial ad events and schedules a jump to the
 * menu after 3 or 10 seconds, depending on whether a web request succeeds. A loaded ad cancels
 * that timer, while SDK errors, ad errors and dismissed ads go to the menu at once.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
using SDK.Common;
using SDK.Api;

public class splControl : MonoBehaviour {
	static SDKControl sdkControl;
	public InterstitialAdControl interAdControl;
	void Start(){
		sdkControl = new SDKControl ();
		sdkControl.onSuccess += HandleOnSuccess;
		sdkControl.onError += HandleOnError;
		sdkControl.startSDK();
		interAdControl = new InterstitialAdControl();
		interAdControl.setAdListener();
		interAdControl.AdLoaded += HandleAdLoaded;
		interAdControl.AdError += HandleAdError;
		interAdControl.AdDismissed += HandleAdDismissed;


			
		
		// The timer is armed only after the request returns, so its delay counts from then.
		StartCoroutine(GetDateTime());
		
		if(UnityEngine.Advertisements.Advertisement.isSupported)
		{
			
			
			UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		}
		
	}
	void ToMenu(){
		// Cancelling first stops a pending timed call from loading the menu a second time after a
		// direct call.
		CancelInvoke ("ToMenu");
		Application.LoadLevel ("menu");
	}
	IEnumerator GetDateTime() {
		WWW www = new WWW("https://www.google.com");
		yield return www;
		if (www.error != null) {
			
			Invoke ("ToMenu", 3);
		}else{
			Invoke("ToMenu",10f);
		}
		
		
		
	}
	void LoadedAdsSkd(){
		CancelInvoke ("ToMenu");
		
	}
	public void HandleOnSuccess (object sender, System.EventArgs args) {
		
		// Success starts loading the start_app interstitial; its loaded or error event then
		// decides whether the menu waits.
		interAdControl.loadAndShowAds ("start_app");
		sdkControl.showTest ("HandleOnSuccess");
		
	}
	public void HandleOnError (object sender, System.EventArgs args) {
		ToMenu ();
		sdkControl.showTest ("HandleOnError");
		
	}
	public void HandleAdLoaded (object sender, AdListenerEventAgr args) {
		CancelInvoke ("ToMenu");
		interAdControl.showTest ("HandleAdLoaded event received with param = " + args.param);
		
	}
	public void HandleAdError (object sender, AdListenerEventAgr args) {
		ToMenu ();
		interAdControl.showTest ("HandleAdFailed event received with param = " + args.param + " - " + args.error);
		
	}
	public void HandleAdDismissed (object sender, AdListenerEventAgr args) {
		ToMenu ();
		interAdControl.showTest ("HandleAdDismissed event received with param = " + args.param);
		
	}
	
}
