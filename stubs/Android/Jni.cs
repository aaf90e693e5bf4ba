// Stand-in for Unity's JNI bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy): a Java class is the stand-in class whose C# full name is its Java name, reached by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly object target;

		internal AndroidJavaObject (object target)
		{
			this.target = target;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type type;

		public AndroidJavaClass (string className) : base (null)
		{
			type = typeof(AndroidJavaClass).Assembly.GetType (className) ?? throw new Exception ("java.lang.ClassNotFoundException: " + className);
		}

		/// <summary>
		/// A wrapped object is passed on as the object it wraps, a proxy as it is.
		/// </summary>
		public void CallStatic (string methodName, params object[] args)
		{
			object[] values = args.Select (a => a is AndroidJavaObject j ? j.target : a).ToArray ();
			type.GetMethods (BindingFlags.Public | BindingFlags.Static)
				.First (m => m.Name == methodName && m.GetParameters ().Length == values.Length)
				.Invoke (null, values);
		}

		public T GetStatic<T> (string fieldName)
		{
			object value = type.GetField (fieldName).GetValue (null);
			return typeof(T) == typeof(AndroidJavaObject) && value != null ? (T)(object)new AndroidJavaObject (value) : (T)value;
		}
	}

	/// <summary>
	/// A C# object standing for a Java interface; the Java side calls it through Invoke.
	/// </summary>
	public class AndroidJavaProxy
	{
		public AndroidJavaProxy (string javaInterface)
		{
		}

		public virtual object Invoke (string methodName, object[] args)
		{
			return GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, args);
		}

		/// <summary>
		/// Calls the proxy in the next frame, as calls from Java arrive later than the call that caused them.
		/// </summary>
		internal void Post (string methodName, params object[] args)
		{
			Engine.Post (() => Invoke (methodName, args));
		}
	}
}
