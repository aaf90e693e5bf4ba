// Stand-in for the Unity engine (UnityEngine): what only the host uses. The frame loop, scene loads, keys, and the lines a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float left;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Timer> timers = new List<Timer> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		static List<Action> posted = new List<Action> ();
		internal static bool loading;
		internal static string pendingScene;

		/// <summary>
		/// The scene names in build order, so that a scene's index is its place here.
		/// </summary>
		public static string[] Scenes = new string[0];

		/// <summary>
		/// Makes the objects of the named scene; called on every scene load.
		/// </summary>
		public static Action<string> BuildScene;

		/// <summary>
		/// What a player would have seen or heard, a line each, in order.
		/// </summary>
		public static readonly List<string> Lines = new List<string> ();

		public static bool QuitRequested { get; internal set; }

		internal static void Say (string line)
		{
			Lines.Add (line);
			Console.WriteLine (line);
		}

		/// <summary>
		/// Runs the action in the next frame, as callbacks from the Java side arrive.
		/// </summary>
		internal static void Post (Action action)
		{
			posted.Add (action);
		}

		public static void Press (KeyCode key)
		{
			down.Add (key);
		}

		public static void Release (KeyCode key)
		{
			up.Add (key);
		}

		public static GameObject Find (string name)
		{
			return objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// Takes an object and its children out of the scene, so that only its copies live.
		/// </summary>
		public static void Prefab (GameObject go)
		{
			objects.Remove (go);
			foreach (Transform child in go.transform.children) {
				Prefab (child.gameObject);
			}
		}

		internal static IEnumerable<T> All<T> ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}

		static bool Alive (MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Runs Start on each active behaviour that has not started. A frame does this first, and
		/// so does the host before it hands in an event, as Unity's events come after Start.
		/// </summary>
		public static void StartPending ()
		{
			foreach (MonoBehaviour b in All<MonoBehaviour> ().Where (b => !b.started && Alive (b))) {
				b.started = true;
				b.Call ("Start");
			}
		}

		/// <summary>
		/// One frame: Start, Update, rigidbodies, timers, coroutines, posted callbacks, then a
		/// requested scene load.
		/// </summary>
		public static void Step (float deltaTime = 1 / 60f)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			List<Action> callbacks = posted;
			posted = new List<Action> ();
			Coroutine[] running = routines.ToArray ();
			StartPending ();
			foreach (MonoBehaviour b in All<MonoBehaviour> ().Where (b => b.started)) {
				if (Alive (b)) {
					b.Call ("Update");
				}
			}
			foreach (Rigidbody2D body in All<Rigidbody2D> ().Where (b => !b.isKinematic)) {
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			foreach (Timer t in timers.ToArray ()) {
				t.left -= Time.deltaTime;
				if (t.left <= 0 && timers.Remove (t) && t.owner != null) {
					t.owner.Call (t.method);
				}
			}
			foreach (Coroutine r in running) {
				if (r.owner == null) {
					r.done = true;
				} else if (!r.done && (r.wait <= 0 || (r.wait -= Time.deltaTime) <= 0)) {
					r.Advance ();
				}
			}
			routines.RemoveAll (r => r.done);
			foreach (Action callback in callbacks) {
				callback ();
			}
			down.Clear ();
			up.Clear ();
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				Load (scene);
			}
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, then has the host build the scene
		/// and wakes what it made.
		/// </summary>
		public static void Load (string scene)
		{
			foreach (GameObject o in objects.Where (o => !o.kept && o.transform.parent == null).ToArray ()) {
				Destroy (o);
			}
			Application.loadedLevelName = scene;
			Application.loadedLevel = Array.IndexOf (Scenes, scene);
			Say ("scene " + scene);
			var before = new HashSet<GameObject> (objects);
			loading = true;
			try {
				BuildScene (scene);
			} finally {
				loading = false;
			}
			foreach (GameObject o in objects.Where (o => !before.Contains (o) && o.activeInHierarchy).ToArray ()) {
				foreach (Component c in o.components.ToArray ()) {
					c.Wake ();
				}
			}
		}

		internal static void Wake (GameObject go)
		{
			foreach (Component c in go.components.ToArray ()) {
				c.Wake ();
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				if (child.gameObject.active) {
					Wake (child.gameObject);
				}
			}
		}

		/// <summary>
		/// Copies an object with its children and components; fields that point into the original
		/// point into the copy.
		/// </summary>
		internal static GameObject Clone (GameObject original)
		{
			var map = new Dictionary<object, object> ();
			GameObject copy = CopyTree (original, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map.Where (p => p.Key is Component).ToArray ()) {
				for (Type t = pair.Key.GetType (); t != typeof(Component); t = t.BaseType) {
					foreach (var f in t.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
						if ((f.Attributes & (System.Reflection.FieldAttributes.NotSerialized | System.Reflection.FieldAttributes.InitOnly)) == 0) {
							f.SetValue (pair.Value, Remap (f.GetValue (pair.Key), map));
						}
					}
				}
			}
			if (!loading && copy.activeInHierarchy) {
				Wake (copy);
			}
			return copy;
		}

		static GameObject CopyTree (GameObject o, Dictionary<object, object> map)
		{
			var g = new GameObject (o.name, o.transform.GetType ()) { tag = o.tag, layer = o.layer, active = o.active };
			map [o] = g;
			map [o.transform] = g.transform;
			foreach (Component c in o.components.Skip (1)) {
				map [c] = g.Attach ((Component)Activator.CreateInstance (c.GetType (), true));
			}
			foreach (Transform child in o.transform.children) {
				CopyTree (child.gameObject, map).transform.parent = g.transform;
			}
			return g;
		}

		static object Remap (object value, Dictionary<object, object> map)
		{
			if (value is Object o && map.TryGetValue (o, out object mapped)) {
				return mapped;
			}
			if (value is Object[] array) {
				var copy = (Object[])array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy [i] = (Object)Remap (copy [i], map);
				}
				return copy;
			}
			return value;
		}

		internal static void Destroy (Object obj)
		{
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray ()) {
					Destroy (child.gameObject);
				}
				go.transform.parent = null;
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
				objects.Remove (go);
			} else if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			}
		}

		/// <summary>
		/// Empties the world and every stand-in's state, for the next test or run.
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject o in objects.ToArray ()) {
				Destroy (o);
			}
			timers.Clear ();
			routines.Clear ();
			posted.Clear ();
			down.Clear ();
			up.Clear ();
			Lines.Clear ();
			pendingScene = null;
			QuitRequested = false;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll ();
			Random.generator = new System.Random (1);
			Advertisements.Advertisement.Reset ();
			a.a.AdConfig.Reset ();
		}
	}
}
