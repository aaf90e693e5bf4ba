// Stand-in for the Unity engine (UnityEngine): math, time, input, application, preferences, log and the plain components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }

		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }

		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }

		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }

		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public override bool Equals (object o) { return o is Vector2 v && v == this; }

		public override int GetHashCode () { return (x, y).GetHashCode (); }

		public override string ToString () { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }

		/// <summary>
		/// 1 for zero, as in Unity.
		/// </summary>
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }

		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1 here and again by Engine.Reset, so every run draws the same numbers,
		/// whereas Unity seeds differently on each run.
		/// </summary>
		internal static System.Random generator = new System.Random (1);

		/// <summary>
		/// max excluded.
		/// </summary>
		public static int Range (int min, int max) { return max <= min ? min : generator.Next (min, max); }

		/// <summary>
		/// The result here never reaches max, because NextDouble is below 1, whereas Unity's float
		/// Range can return max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)generator.NextDouble () * (max - min); }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public enum KeyCode { Space, Escape, UpArrow, RightArrow, LeftArrow }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Engine.down.Contains (key); }

		public static bool GetKeyUp (KeyCode key) { return Engine.up.Contains (key); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The load happens at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name) { Engine.pendingScene = name; }

		public static void LoadLevel (int index) { LoadLevel (Engine.Scenes [index]); }

		public static void Quit ()
		{
			Engine.QuitRequested = true;
			Engine.Say ("quit");
		}

		/// <summary>
		/// Only writes a line here, whereas Unity opens the address.
		/// </summary>
		public static void OpenURL (string url) { Engine.Say ("open " + url); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and lost when the process ends, whereas Unity saves preferences to
		/// disk.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { return ints.TryGetValue (key, out int v) ? v : 0; }

		public static void SetInt (string key, int value) { ints [key] = value; }

		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Say (message.ToString ()); }

		public static void LogWarning (object message) { Engine.Say ("warning: " + message); }
	}

	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip) { Engine.Say ("sound " + clip.name); }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the first camera on an active object, whatever its tag, whereas Unity's main is
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { foreach (Camera c in Engine.All<Camera> ()) return c; return null; } }
	}

	/// <summary>
	/// Keeps the state last played and the float parameters; a change of state is a line.
	/// </summary>
	public class Animator : Behaviour
	{
		[NonSerialized] public string state;
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public void Play (string stateName, int layer, float normalizedTime)
		{
			if (stateName != state) {
				Engine.Say (gameObject.name + " plays " + stateName);
			}
			state = stateName;
		}

		public void SetFloat (string name, float value) { floats [name] = value; }

		public float GetFloat (string name) { return floats.TryGetValue (name, out float v) ? v : 0; }
	}

	public class Rigidbody2D : Component
	{
		/// <summary>
		/// Engine.Step moves the body only by this velocity, with no gravity, whereas Unity's
		/// physics also applies gravity.
		/// </summary>
		public Vector2 velocity;
		public bool isKinematic;
	}

	/// <summary>
	/// A box of size around its object's position, moved by offset.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2 (1, 1), offset;

		public Vector2 min { get { return (Vector2)transform.position + offset - size * 0.5f; } }

		public Vector2 max { get { return (Vector2)transform.position + offset + size * 0.5f; } }
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public static class LayerMask
	{
		static string[] layers;

		/// <summary>
		/// Reads the layer list of ProjectSettings/TagManager.asset; -1 for an unknown name.
		/// </summary>
		public static int NameToLayer (string layerName)
		{
			if (layers == null) {
				var list = new List<string> ();
				bool inLayers = false;
				foreach (string line in System.IO.File.ReadAllLines (System.IO.Path.Combine (AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))) {
					if (inLayers && line.TrimStart ().StartsWith ("-")) {
						list.Add (line.Trim ().TrimStart ('-').Trim ());
					} else {
						inLayers = line.Trim () == "layers:";
					}
				}
				layers = list.ToArray ();
			}
			return Array.IndexOf (layers, layerName);
		}
	}

	/// <summary>
	/// A real HTTP GET; error is set when it fails.
	/// </summary>
	public class WWW
	{
		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		readonly System.Threading.Tasks.Task request;

		public string error { get; private set; }

		public WWW (string url)
		{
			request = Fetch (url);
		}

		async System.Threading.Tasks.Task Fetch (string url)
		{
			try {
				await client.GetStringAsync (url);
			} catch (Exception e) {
				error = e.Message;
			}
		}

		internal void Wait () { request.Wait (); }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
