/*
 * End-of-level button handlers: each hides the banner, loads the menu, the current level or the
 * next one, and plays the "bt" sound. Next may first offer a rewarded video on levels 4 to 7.
 */
using UnityEngine;

public class UIControl : MonoBehaviour {
	public void home(){
		PlayerControl.Instance.bannerAdControl.hideBanner ();
		PlayerControl.Instance.interAdControl.showAds ("backtomenu");

		Application.LoadLevel ("menu");


		AudioControl.Instance.OpenSound ("bt");
	}

	public void replay(){
		PlayerControl.Instance.bannerAdControl.hideBanner ();
		Application.LoadLevel(Application.loadedLevel);


		AudioControl.Instance.OpenSound ("bt");
	}
	public void Next(){
		PlayerControl.Instance.bannerAdControl.hideBanner ();
		// Levels below 4 advance directly; level 8 and above go back to the menu.
		if (Application.loadedLevel < 8) {
			if (Application.loadedLevel >= 4) {
				
				if (PlayerPrefs.GetInt ("unlocklv" +Application.loadedLevel ) == 0) {
					
					if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
						UnityEngine.Advertisements.Advertisement.Show ("rewardedVideo", new UnityEngine.Advertisements.ShowOptions () { 
							resultCallback = res => {
							
								// Only a Finished result sets the flag to 1, so that level's video
								// is not offered again; any other result still advances.
								if(res.ToString ()=="Finished"){
									PlayerPrefs.SetInt ("unlocklv" +Application.loadedLevel , 1);
									Application.LoadLevel (Application.loadedLevel + 1);
								
								}else{
									
									Application.LoadLevel (Application.loadedLevel + 1);
								}
							}
						});
		
					} else {
						
						Application.LoadLevel (Application.loadedLevel + 1);
					}
				} else {
					Application.LoadLevel (Application.loadedLevel + 1);
				}
				
			} else {
				Application.LoadLevel (Application.loadedLevel + 1);
			}
		} else {
			Application.LoadLevel ("menu");
		}

		AudioControl.Instance.OpenSound ("bt");
	}

}
