/*
 * Walks the splash, menu, hero selection and more-games screens, checking scene changes, saved
 * PlayerPrefs flags, banner and ad lines, and opened store links. Splash timing is probed with
 * frames of chosen length. The video tests use Advertisement.Initialize and Advertisement.result
 * to decide whether a video shows and how it ends.
 */
using SDK.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashGoesToTheMenuThroughTheStartAd ()
	{
		// Without a step on load, the splash stays for two frames and moves to the menu on the
		// third, after the start_app interstitial and the SDK success toast.
		Engine.Load ("splash");
		Frames (2);
		Assert.Equal ("splash", Application.loadedLevelName);
		Frames (1);
		Assert.Equal ("menu", Application.loadedLevelName);
		Assert.True (Said ("interstitial shown start_app"));
		Assert.True (Said ("toast HandleOnSuccess"));
		Assert.True (Advertisement.IsReady ());
	}

	[Fact]
	public void SplashWithoutTheSdkGoesToTheMenuAtOnce ()
	{
		// With no activity the SDK reports an error, and the splash moves on within two frames.
		com.unity3d.player.UnityPlayer.currentActivity = null;
		Engine.Load ("splash");
		Frames (2);
		Assert.Equal ("menu", Application.loadedLevelName);
		Assert.True (Said ("toast HandleOnError"));
	}

	[Fact]
	public void SplashTimerLeavesAfterAFailedCheckUnlessAnAdLoads ()
	{
		Open ("splash");
		// Another listener takes the ad callbacks, so only the timer is left.
		new InterstitialAdControl ().setAdListener ();
		// Elapsed time is 1/60 + 1/60 + 2.9, about 2.93 s, after the next frame, and about 3.13 s
		// after the 0.2 s frame, so the timer's limit lies between them.
		Frames (1);
		Frames (1, 2.9f);
		Assert.Equal ("splash", Application.loadedLevelName);
		Frames (1, 0.2f);
		Assert.Equal ("menu", Application.loadedLevelName);

		Open ("splash");
		new InterstitialAdControl ().setAdListener ();
		Frames (1);
		// Once start_app reports loaded, the timer no longer leaves: even a 20 s frame keeps the
		// splash.
		Get<splControl> ("Splash").HandleAdLoaded (null, new AdListenerEventAgr { param = "start_app" });
		Frames (1, 20);
		Assert.Equal ("splash", Application.loadedLevelName);
	}

	[Fact]
	public void MenuStartsOpensHeroSelectClosesAndQuits ()
	{
		// timeScale is zeroed first to show that the menu sets it back to 1; the saved indexnv of
		// 2 is reset to 0 and unlock0 is set.
		Time.timeScale = 0;
		PlayerPrefs.SetInt ("indexnv", 2);
		Open ("menu");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, PlayerPrefs.GetInt ("unlock0"));
		Assert.Equal (0, PlayerPrefs.GetInt ("indexnv"));
		Assert.True (Said ("banner shown top"));
		// pl plays the button sound, opens HeroSelect and removes the logo.
		Send ("Menu", "pl");
		Assert.True (Said ("sound bt"));
		Assert.NotNull (Find ("HeroSelect"));
		Assert.Null (Find ("Logo"));
		Send ("Menu", "rate");
		Assert.Contains (Engine.Lines, l => l.StartsWith ("open https://play.google.com/store/apps/details?id="));
		// Escape backs out one screen at a time: HeroSelect to MoreGames, then out of the app.
		Tap (KeyCode.Escape);
		Assert.Null (Find ("HeroSelect"));
		Assert.NotNull (Find ("MoreGames"));
		Assert.False (Engine.QuitRequested);
		Tap (KeyCode.Escape);
		Assert.True (Engine.QuitRequested);
	}

	[Fact]
	public void HeroSelectOffersVideoForLockedAndPlaysUnlocked ()
	{
		Open ("menu");
		Send ("Menu", "pl");
		// Hero0 uses its plain sprite while Hero1 shows the .1 variant.
		Assert.Equal ("hero0", Get<UISprite> ("Hero0").spriteName);
		Assert.Equal ("hero1.1", Get<UISprite> ("Hero1").spriteName);
		// Clicking Hero1 opens VideoPanel and still saves its index; clicking Hero0 hides the
		// banner, loads level a on the next frame and saves index 0.
		Send ("Hero1", "ClickMe");
		Assert.NotNull (Find ("VideoPanel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("indexnv"));
		Send ("Hero0", "ClickMe");
		Assert.True (Said ("banner hidden"));
		Frames (1);
		Assert.Equal ("a", Application.loadedLevelName);
		Assert.Equal (0, PlayerPrefs.GetInt ("indexnv"));
	}

	[Fact]
	public void FinishedVideoUnlocksTheChosenHero ()
	{
		Advertisement.Initialize ("game");
		Open ("menu");
		Send ("Menu", "pl");
		Send ("Hero2", "ClickMe");
		// ShowVideo after choosing Hero2 unlocks it, hides the banner and starts level a.
		Send ("Menu", "ShowVideo");
		Assert.True (Said ("ad shown rewardedVideo"));
		Assert.Equal (1, PlayerPrefs.GetInt ("unlock2"));
		Assert.True (Said ("banner hidden"));
		Frames (1);
		Assert.Equal ("a", Application.loadedLevelName);
	}

	[Fact]
	public void SkippedOrMissingVideoUnlocksNothing ()
	{
		Open ("menu");
		Send ("Menu", "pl");
		Send ("Hero2", "ClickMe");
		// Before Initialize no video shows; with a Skipped result it shows but unlocks nothing and
		// the menu stays.
		Send ("Menu", "ShowVideo");
		Assert.False (Said ("ad shown rewardedVideo"));
		Advertisement.Initialize ("game");
		Advertisement.result = ShowResult.Skipped;
		Send ("Menu", "ShowVideo");
		Assert.True (Said ("ad shown rewardedVideo"));
		Frames (1);
		Assert.Equal (0, PlayerPrefs.GetInt ("unlock2"));
		Assert.Equal ("menu", Application.loadedLevelName);
	}

	[Fact]
	public void MoreGamesListsPlaceTheirItems ()
	{
		Open ("menu");
		var list = Find ("ListContent").transform;
		// The list and row layout is already in place after Open's single frame.
		Assert.Equal (740, ((RectTransform)list).sizeDelta.y);
		Assert.Equal (3, list.childCount);
		Assert.Equal (new Vector3 (150, -590, 0), list.GetChild (0).localPosition);
		var row = Find ("RowContent").transform;
		Assert.Equal (570, ((RectTransform)row).sizeDelta.x);
		Assert.Equal (445, row.GetChild (0).localPosition.x);
		var one = Find ("MoreOne").transform;
		Assert.Equal (1, one.childCount);
		var item = one.GetChild (0).GetComponent<itemMoreGame> ();
		Assert.Equal (new Vector2 (120, 120), item._rect.sizeDelta);
		Assert.Equal (new Vector3 (0, -300, 0), item.transform.localPosition);
		Assert.Equal ("idle", item._ani.state);
		// 121 frames, just over 2 s at 1/60, turn the item's animation from idle to rung.
		Frames (121);
		Assert.Equal ("rung", item._ani.state);
		// ClickMe opens the store page for the item's own game.
		item.ClickMe ();
		Assert.Contains (Engine.Lines, l => l.StartsWith ("open https://play.google.com/store/apps/details?id=game."));
	}
}
