/*
 * Drives the demo and game scenes and the SDK wrappers, checking the lines the engine records for
 * toasts, banners and interstitials. Engine.Load does not step, so Frames runs Start and later
 * callbacks, while Open loads and runs one frame. Said and Count search the recorded lines, and
 * the counts here rely on those lines being kept across scene loads within one test.
 */
using System.Collections.Generic;
using SDK.Api;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	[Fact]
	public void DemoStartsTheSdkOncePreloadsAndPlays ()
	{
		Engine.Load ("demo");
		// startSDK reports success only on a later frame, as the SDK test shows, so several frames
		// run before checking.
		Frames (3);
		Assert.True (Said ("interstitial shown start_app"));
		Assert.Equal (1, Count ("toast HandleOnSuccess"));
		Send ("Demo", "gamePlayOnclick");
		Assert.True (Said ("interstitial shown play_game"));
		// The scene change lands on the next frame, not inside the click handler.
		Frames (1);
		Assert.Equal ("game", Application.loadedLevelName);

		Engine.Load ("demo");
		Frames (3);
		// Still one success toast after a second load, so the SDK is not started again.
		Assert.Equal (1, Count ("toast HandleOnSuccess"));
		Send ("Demo", "gamePlayOnclick");
		Frames (1);
		Assert.Equal ("game", Application.loadedLevelName);
		// One play_game interstitial in total: on the second visit, play goes straight to the
		// game.
		Assert.Equal (1, Count ("interstitial shown play_game"));

		Engine.Load ("demo");
		Frames (1);
		var demo = Get<DemoScript> ("Demo");
		// An ad error before any load keeps the demo scene; after HandleAdLoaded, the same error
		// moves on to the game.
		demo.HandleAdError (null, new AdListenerEventAgr { param = "play_game" });
		Frames (1);
		Assert.Equal ("demo", Application.loadedLevelName);
		demo.HandleAdLoaded (null, new AdListenerEventAgr { param = "play_game" });
		demo.HandleAdError (null, new AdListenerEventAgr { param = "play_game" });
		Frames (1);
		Assert.Equal ("game", Application.loadedLevelName);
		// Escape in the game scene goes back to the demo rather than quitting; only Escape in the
		// demo asks to quit.
		Tap (KeyCode.Escape);
		Assert.False (Engine.QuitRequested);
		Engine.Load ("demo");
		Tap (KeyCode.Escape);
		Assert.True (Engine.QuitRequested);
	}

	[Fact]
	public void GameSceneRunsEachAdFlow ()
	{
		// Open has already run Start, which shows the bottom banner.
		Open ("game");
		Assert.True (Said ("banner shown bottom"));
		Send ("Game", "loadAndShowAdsTH1");
		Assert.True (Said ("interstitial shown play_game"));
		// The first showAdsTH3 has no game_over ad yet, so only the popup toast appears; a frame
		// later the second call shows the interstitial, and after another frame the popup toast
		// appears again, making two.
		Send ("Game", "showAdsTH3");
		Assert.True (Said ("toast Show popup Game Over"));
		Frames (1);
		Send ("Game", "showAdsTH3");
		Assert.True (Said ("interstitial shown game_over"));
		Frames (1);
		Assert.Equal (2, Count ("toast Show popup Game Over"));
		// Each load call shows its loading object, which is gone once a frame has run.
		Send ("Game", "loadAdsTH3");
		Assert.NotNull (Find ("LoadingTH3"));
		Frames (1);
		Assert.Null (Find ("LoadingTH3"));
		Send ("Game", "loadAdsTH2");
		Assert.NotNull (Find ("LoadingTH2"));
		Frames (1);
		Assert.Null (Find ("LoadingTH2"));
		Send ("Game", "showAdsTH2");
		Assert.True (Said ("interstitial shown back_to_menu"));
		Frames (1);
		Assert.Equal ("demo", Application.loadedLevelName);

		Open ("game");
		// Even without a loaded back_to_menu ad, showAdsTH2 still returns to the demo.
		Send ("Game", "showAdsTH2");
		Frames (1);
		Assert.Equal ("demo", Application.loadedLevelName);
		Open ("game");
		var game = Get<GamePlay> ("Game");
		Send ("Game", "loadAdsTH3");
		// A game_over load error falls back to the popup; the count of 3 includes the two toasts
		// from the first Open.
		game.HandleAdError (null, new AdListenerEventAgr { param = "game_over", error = "no fill" });
		Assert.Equal (3, Count ("toast Show popup Game Over"));
		Send ("Game", "loadAdsTH2");
		game.HandleAdError (null, new AdListenerEventAgr { param = "back_to_menu", error = "no fill" });
		Frames (1);
		Assert.Equal ("demo", Application.loadedLevelName);
		Open ("game");
		Tap (KeyCode.Escape);
		Assert.True (Said ("banner hidden"));
		Assert.Equal ("demo", Application.loadedLevelName);
	}

	[Fact]
	public void SdkApiReachesTheNativeSdkAndReportsBack ()
	{
		// startSDK only raises onSuccess on the next frame, hence the empty check before stepping.
		var sdk = new SDKControl ();
		var events = new List<string> ();
		sdk.onSuccess += (s, e) => events.Add ("success");
		sdk.startSDK ();
		Assert.Empty (events);
		Frames (1);
		Assert.Equal (new[] { "success" }, events);
		sdk.showTest ("hello");
		Assert.True (Said ("toast hello"));

		var ads = new InterstitialAdControl ();
		ads.setAdListener ();
		ads.AdLoaded += (s, e) => events.Add ("loaded " + e.param);
		ads.AdError += (s, e) => events.Add ("error " + e.param + " " + e.error);
		ads.AdDismissed += (s, e) => events.Add ("dismissed " + e.param);
		// Showing before loading raises AdError with the param and its message; after loadAds,
		// showAds gives AdLoaded then AdDismissed once a frame runs. events is shared, so the
		// expected list starts with the earlier success.
		ads.showAds ("x");
		Frames (1);
		ads.loadAds ("x");
		ads.showAds ("x");
		Frames (1);
		Assert.Equal (new[] { "success", "error x no ad loaded", "loaded x", "dismissed x" }, events);
		Assert.True (Said ("interstitial shown x"));
		ads.showTest ("toast");
		Assert.True (Said ("toast toast"));
		ads.addDeviceTest ("device");
		Assert.Contains ("device", com.facebook.ads.AdSettings.testDevices);

		var banner = new BannerAdControl ();
		banner.showBanner (4);
		banner.hideBanner ();
		Assert.True (Said ("banner shown bottom"));
		Assert.True (Said ("banner hidden"));

		// With no current activity the SDK cannot start and onError fires a frame later; exitApp
		// on the first instance still asks the engine to quit.
		com.unity3d.player.UnityPlayer.currentActivity = null;
		var offline = new SDKControl ();
		offline.onError += (s, e) => events.Add ("sdk error");
		offline.startSDK ();
		Frames (1);
		Assert.Equal ("sdk error", events [events.Count - 1]);
		sdk.exitApp ();
		Assert.True (Engine.QuitRequested);
	}
}
