/*
 * Main menu script that starts the SDK once per app run and wires up an interstitial ad control
 * whose callbacks decide when to move to the game scene. When the SDK reports success, it shows a
 * start ad and preloads the play_game ad. The Play button shows that ad if it has loaded, and
 * dismissing it loads the game scene; if no ad has loaded, the game scene loads directly.
 */
using UnityEngine;
using SDK.Api;
using System;

public class DemoScript : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene reloads and stays above zero after the first Start; this keeps
    /// the SDK from being started again when the menu scene is reopened.
    /// </summary>
    static int countPlay = 0;
    /// <summary>
    /// Static, so the single SDK control outlives this component; it is created only in the first
    /// Start.
    /// </summary>
    static SDKControl sdkControl = null;
    InterstitialAdControl interAdControl;

    /// <summary>
    /// Set when the play_game ad reports loaded, and decides whether the Play button shows an ad or
    /// goes straight to the game.
    /// </summary>
    bool isLoadedPlayGame;

    // Use this for initialization
    void Start()
    {
        if (countPlay == 0)
        {
            sdkControl = new SDKControl();
			sdkControl.onSuccess += new EventHandler<EventArgs>(HandleOnSuccess);
			sdkControl.onError += new EventHandler<EventArgs>(HandleOnError);
            sdkControl.startSDK();

            countPlay++;
        }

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
            Application.Quit();
        }
    }

    // Play button
    public void gamePlayOnclick()
    {
        if (isLoadedPlayGame)
        {
            interAdControl.showAds("play_game");
        }
        else
        {
            Application.LoadLevel("game");
        }
    }

	public void HandleOnSuccess(object sender, EventArgs args)
	{
		interAdControl.loadAndShowAds("start_app");
        interAdControl.loadAds("play_game");
		sdkControl.showTest("HandleOnSuccess");
	}

	public void HandleOnError(object sender, EventArgs args)
	{ 
		sdkControl.showTest("HandleOnError");
	}

	public void HandleAdLoaded(object sender, AdListenerEventAgr args)
    {
        if (args.param == "play_game")
		{
			isLoadedPlayGame = true;
		}

        interAdControl.showTest ("HandleAdLoaded event received with param = " + args.param);
    }

	public void HandleAdError(object sender, AdListenerEventAgr args)
	{
        if (args.param == "play_game" && isLoadedPlayGame)
		{
            Application.LoadLevel("game");
		}

        interAdControl.showTest ("HandleAdFailed event received with param = " + args.param + " - " + args.error);
	}

	public void HandleAdDismissed(object sender, AdListenerEventAgr args)
    {
        if (args.param == "play_game")
		{
            Application.LoadLevel("game");
		}

        interAdControl.showTest ("HandleAdDismissed event received with param = " + args.param);
    }
}
