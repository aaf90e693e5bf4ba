/*
 * Main-menu controller. Start restores the time scale, sets the static Instance, marks entry 0 as
 * unlocked and selected in PlayerPrefs, and shows a banner. Escape closes the selection panel, or
 * quits when the panel is hidden; pl and back swap that panel with the logo and more-games
 * objects. A finished rewarded video unlocks the entry stored under indexnv and loads scene a.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using SDK.Api;

public class MenuControl : MonoBehaviour {
    public static MenuControl Instance=null;
    static int count;
    public GameObject slnv,logo,moregame;
    public BannerAdControl bannerAdControl;
    // Use this for initialization
	void Start () {
        // Time.timeScale persists across scene loads, so it is set back to normal speed here.
        Time.timeScale = 1;
        Instance = this;
        PlayerPrefs.SetInt("unlock0", 1);
        PlayerPrefs.SetInt("indexnv", 0);
        bannerAdControl = new BannerAdControl();
        bannerAdControl.showBanner(2);
    }
	
	// Update is called once per frame
	void Update () {
        
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (slnv.activeInHierarchy)
            {
                back();
            }
            else {
                Application.Quit();
            }
        }
	}
	public void pl(){
        AudioControl.Instance.OpenSound("bt");
		slnv.SetActive(true);
        moregame.SetActive(false);
        logo.SetActive(false);
	}
	void back(){
        AudioControl.Instance.OpenSound("bt");
        slnv.SetActive(false);
        moregame.SetActive(true);
        logo.SetActive(true);
	}
	public void rate(){
        AudioControl.Instance.OpenSound("bt");
        Application.OpenURL("https://play.google.com/store/apps/details?id=ninja.rua.fight.alien.ben.turtles.ten");
	}
	public void ShowVideo(){
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions
            {
                resultCallback =(res)=>{
                    // Only a Finished result unlocks; a skipped or failed show does nothing.
                    if(res.ToString() == "Finished")
                        dismisnv();
                }
            });
        }
	}
	void dismisnv(){
		// The key is "unlock" plus the stored index, e.g. indexnv 2 gives unlock2.
		PlayerPrefs.SetInt ("unlock"+PlayerPrefs.GetInt("indexnv"), 1);
        Application.LoadLevel("a");
        bannerAdControl.hideBanner();
	}
}
