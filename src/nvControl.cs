/*
 * Picks a locked (".1"-suffixed) or plain sprite from this entry's PlayerPrefs unlock flag; a
 * click stores the index, then opens the video panel if locked or loads scene "a".
 */
using UnityEngine;

public class nvControl : MonoBehaviour {
	public int indexnv;
	public GameObject Showvideo;
	public UISprite spr;
	public string namespr;
	void OnEnable(){
		if (PlayerPrefs.GetInt ("unlock" + indexnv) == 0) {
			spr.spriteName = namespr + ".1";
		} else {
			
			spr.spriteName = namespr;
		}
	}
	public void ClickMe(){
		if (PlayerPrefs.GetInt ("unlock" + indexnv) == 0) {
			
			Showvideo.SetActive (true);
			PlayerPrefs.SetInt ("indexnv", indexnv);
		}
		else{
			PlayerPrefs.SetInt ("indexnv", indexnv);
			Application.LoadLevel ("a");
			MenuControl.Instance.bannerAdControl.hideBanner ();
		}
	}

}
