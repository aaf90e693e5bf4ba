// Stand-in for the Unity engine (UnityEngine): objects, components and the messages Unity sends them. Plain: no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything the engine owns. A destroyed object compares equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		public string name;
		[NonSerialized] internal bool destroyed;

		public static Object Instantiate (Object original)
		{
			return Engine.Clone ((GameObject)original);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone ((GameObject)original);
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy (Object obj)
		{
			Engine.Destroy (obj);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}

		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, kept;
		[NonSerialized] internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }

		/// <summary>
		/// A RectTransform among the types makes a UI object; the others are added as components.
		/// </summary>
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains (typeof(RectTransform)) ? new RectTransform () : new Transform ();
			Attach (transform);
			Engine.objects.Add (this);
			foreach (Type type in components.Where (t => !typeof(Transform).IsAssignableFrom (t))) {
				AddComponent (type);
			}
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Outside a scene load, showing or hiding an object is a line.
		/// </summary>
		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			if (value != active && !Engine.loading) {
				Engine.Say (name + (value ? " shown" : " hidden"));
			}
			active = value;
			if (!was && activeInHierarchy) {
				Engine.Wake (this);
			}
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = Attach ((Component)Activator.CreateInstance (type, true));
			if (!Engine.loading && activeInHierarchy && Engine.objects.Contains (this)) {
				c.Wake ();
			}
			return c;
		}

		internal Component Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : class
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Calls the method of that name, of any visibility and on the class or a base class, on
		/// every component. Returns whether any component had it.
		/// </summary>
		public bool SendMessage (string methodName, object value = null)
		{
			bool found = false;
			foreach (Component c in components.ToArray ()) {
				found |= c.Call (methodName, value);
			}
			return found;
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		[NonSerialized] internal bool awoken;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}

		internal virtual bool isEnabled { get { return true; } }

		/// <summary>
		/// Awake once, then OnEnable each time the component becomes active and enabled.
		/// </summary>
		internal void Wake ()
		{
			if (!awoken) {
				awoken = true;
				Call ("Awake");
			}
			if (isEnabled && !destroyed) {
				Call ("OnEnable");
			}
		}

		internal bool Call (string methodName, object value = null)
		{
			for (Type t = GetType (); t != typeof(Component); t = t.BaseType) {
				var m = t.GetMethods (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == methodName && x.GetParameters ().Length <= 1);
				if (m != null) {
					var p = m.GetParameters ();
					object arg = p.Length == 0 ? null : value is IConvertible && p [0].ParameterType.IsPrimitive ? Convert.ChangeType (value, p [0].ParameterType) : value;
					try {
						m.Invoke (this, p.Length == 0 ? null : new[] { arg });
					} catch (System.Reflection.TargetInvocationException e) {
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
					}
					return true;
				}
			}
			return false;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		internal override bool isEnabled { get { return enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var r = new Coroutine { owner = this, body = routine };
			Engine.routines.Add (r);
			r.Advance ();
			return r;
		}

		public void Invoke (string methodName, float time)
		{
			Engine.timers.Add (new Engine.Timer { owner = this, method = methodName, left = time });
		}

		public void CancelInvoke (string methodName)
		{
			Engine.timers.RemoveAll (t => t.owner == this && t.method == methodName);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal float wait;
		internal bool done;

		/// <summary>
		/// Runs to the next yield: a WaitForSeconds waits on scaled time, a WWW until its answer.
		/// </summary>
		internal void Advance ()
		{
			wait = 0;
			done = !body.MoveNext ();
			if (!done && body.Current is WaitForSeconds w) {
				wait = w.seconds;
			} else if (!done && body.Current is WWW www) {
				www.Wait ();
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition, eulerAngles, localScale = new Vector3 (1, 1, 1);
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform> ();

		/// <summary>
		/// The parent's position plus the local position turned by the parent's angles.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.Turn (localPosition, 1); }
			set { localPosition = parentTransform == null ? value : parentTransform.Turn (value - parentTransform.position, -1); }
		}

		/// <summary>
		/// Keeps the world position, as Unity does.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Vector3 right { get { return Turn (new Vector3 (1, 0, 0), 1); } }

		/// <summary>
		/// Turns a vector by the z then the y angle, or back with sign -1.
		/// </summary>
		Vector3 Turn (Vector3 v, int sign)
		{
			double y = sign * eulerAngles.y * Math.PI / 180, z = sign * eulerAngles.z * Math.PI / 180;
			Vector3 TurnZ (Vector3 u) => new Vector3 ((float)(u.x * Math.Cos (z) - u.y * Math.Sin (z)), (float)(u.x * Math.Sin (z) + u.y * Math.Cos (z)), u.z);
			v = sign > 0 ? TurnZ (v) : v;
			v = new Vector3 ((float)(v.x * Math.Cos (y) + v.z * Math.Sin (y)), v.y, (float)(-v.x * Math.Sin (y) + v.z * Math.Cos (y)));
			return sign < 0 ? TurnZ (v) : v;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
