// Stand-in for the native ad SDK's Java classes that src/SDK/Android/Utils.cs names, an ad service: ads load at once, and what is shown is a line.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static object currentActivity = new object ();
	}
}

namespace com.facebook.ads
{
	public static class AdSettings
	{
		public static readonly List<string> testDevices = new List<string> ();

		public static void addTestDevice (string id)
		{
			testDevices.Add (id);
		}
	}
}

namespace a.a
{
	/// <summary>
	/// The SDK start: reports onSuccess, or onError without an activity.
	/// </summary>
	public static class B
	{
		public static void a (object activity, int mode, AndroidJavaProxy listener)
		{
			if (activity == null) {
				listener.Post ("onError", "no activity");
			} else {
				listener.Post ("onSuccess", "started");
			}
		}
	}

	public static class AdConfig
	{
		static AndroidJavaProxy listener;
		static readonly HashSet<string> loaded = new HashSet<string> ();

		public static void setAdListener (AndroidJavaProxy adListener)
		{
			listener = adListener;
		}

		public static void loadAds (string param, object activity)
		{
			loaded.Add (param);
			listener?.Post ("onLoaded", param);
		}

		/// <summary>
		/// Shows a loaded ad once, reported as dismissed when the player closes it.
		/// </summary>
		public static void showAds (string param, object activity)
		{
			if (loaded.Remove (param)) {
				Engine.Say ("interstitial shown " + param);
				listener?.Post ("onDismissed", param);
			} else {
				listener?.Post ("onError", param, "no ad loaded");
			}
		}

		public static void loadAndShowAds (string param, object activity)
		{
			loadAds (param, activity);
			showAds (param, activity);
		}

		/// <summary>
		/// position: 2 top, 4 bottom.
		/// </summary>
		public static void showBanner (object activity, int position)
		{
			Engine.Say ("banner shown " + (position == 2 ? "top" : position == 4 ? "bottom" : position.ToString ()));
		}

		public static void hideBanner (object activity)
		{
			Engine.Say ("banner hidden");
		}

		public static void showTest (object activity, string text)
		{
			Engine.Say ("toast " + text);
		}

		public static void onBackPress (object activity)
		{
			Application.Quit ();
		}

		internal static void Reset ()
		{
			listener = null;
			loaded.Clear ();
			com.unity3d.player.UnityPlayer.currentActivity = new object ();
			com.facebook.ads.AdSettings.testDevices.Clear ();
		}
	}
}
