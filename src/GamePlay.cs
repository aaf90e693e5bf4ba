/*
 * In-game test screen that shows a bottom banner and runs two interstitial placements,
 * back_to_menu and game_over, through a load-then-show cycle. Each load call turns on a loading
 * object. The AdLoaded handler turns that object off and sets a ready flag, and each show call
 * clears the flag so the placement must be loaded again. Dismissals or errors for back_to_menu
 * return to the demo scene, while those for game_over show a test popup and request a fresh load.
 */
using UnityEngine;
using SDK.Api;
using System;

public class GamePlay : MonoBehaviour
{
    public GameObject loadingTH2, loadingTH3;

    BannerAdControl bannerAdControl;
    InterstitialAdControl interAdControl;

    /// <summary>
    /// Ready flags, set by HandleAdLoaded and cleared when the matching ad is shown.
    /// </summary>
    bool isLoadedBackToMenu;
    bool isLoadedGameOver;

    // Test InterAds
    public void loadAndShowAdsTH1()
    {
        interAdControl.loadAndShowAds("play_game");
    }

    public void loadAdsTH2()
    {
        interAdControl.loadAds("back_to_menu");

        loadingTH2.SetActive(true);
    }

    public void showAdsTH2()
    {
        // Without a loaded ad the demo scene is opened directly, so the button still leaves this
        // screen.
        if (isLoadedBackToMenu)
        {
            interAdControl.showAds("back_to_menu");
            isLoadedBackToMenu = false;
        }
        else
        {
            Application.LoadLevel("demo");
        }
    }

    public void loadAdsTH3()
    {
        interAdControl.loadAds("game_over");

        loadingTH3.SetActive(true);
    }

    public void showAdsTH3()
    {
        if (isLoadedGameOver)
        {
            interAdControl.showAds("game_over");
            isLoadedGameOver = false;
        }
        else
        {
            // No ad is ready, so the popup is shown and a load is started for the next attempt.
            interAdControl.showTest("Show popup Game Over");
            interAdControl.loadAds("game_over");
        }
    }

	// Use this for initialization
	void Start()
    {
        // Banner Ads
        bannerAdControl = new BannerAdControl();
		// Position 4 is the bottom slot, per the position values documented on BannerAdControl.
		bannerAdControl.showBanner(4);

        // Init InterAds
        interAdControl = new InterstitialAdControl();
		interAdControl.setAdListener();
        interAdControl.AdLoaded += new EventHandler<AdListenerEventAgr> (HandleAdLoaded);
        interAdControl.AdError += new EventHandler<AdListenerEventAgr> (HandleAdError);
        interAdControl.AdDismissed += new EventHandler<AdListenerEventAgr> (HandleAdDismissed);
	}

	// Update is called once per frame
	void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The banner is shown through a static Android call rather than a scene object, so it
            // is hidden here before the scene changes.
            bannerAdControl.hideBanner();
            Application.LoadLevel("demo");
        }
	}

	public void HandleAdLoaded(object sender, AdListenerEventAgr args)
	{
        if (args.param == "back_to_menu")
		{
			isLoadedBackToMenu = true;
            loadingTH2.SetActive(false);
		}
        else if (args.param == "game_over")
		{
			isLoadedGameOver = true;
            loadingTH3.SetActive(false);
		}

        interAdControl.showTest("HandleAdLoaded event received with param = " + args.param);
    }

	public void HandleAdError(object sender, AdListenerEventAgr args)
	{
        // A failed load or show of back_to_menu goes on to the menu. The game_over branch reloads
        // so the next attempt has an ad ready.
        if (args.param == "back_to_menu")
		{
            Application.LoadLevel("demo");
		}
        else if (args.param == "game_over")
        {
            interAdControl.showTest("Show popup Game Over");
            interAdControl.loadAds("game_over");
        }

        interAdControl.showTest("HandleAdFailed event received with param = " + args.param + " - " + args.error);
	}

	public void HandleAdDismissed(object sender, AdListenerEventAgr args)
    {
        if (args.param == "back_to_menu")
		{
            Application.LoadLevel("demo");
		}
        else if (args.param == "game_over")
        {
            interAdControl.showTest("Show popup Game Over");
            interAdControl.loadAds("game_over");
        }

        interAdControl.showTest("HandleAdDismissed event received with param = " + args.param);
    }
}
