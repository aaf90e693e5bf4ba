using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: builds the splash, then reads one command a line from the file named as the
/// argument, or from standard input:
///   press KEY | release KEY       a key of UnityEngine.KeyCode (RightArrow, Space, Escape ...)
///   frames N                      runs N frames of 1/60 s
///   load SCENE                    loads a scene at once, as opening it in the editor would
///   send OBJECT MESSAGE [ARG]     a message to the named object; ARG is a number or another
///                                 object, passed as a contact (OnCollision...) or its collider
/// Lines starting with # are comments. It stops when the game quits.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Install ();
		Engine.Load (Scenes.Order [0]);
		TextReader input = args.Length > 0 ? new StreamReader (args [0]) : Console.In;
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine ()) != null) {
			string[] word = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0 || word [0].StartsWith ("#")) {
				continue;
			}
			Console.WriteLine ("> " + line.Trim ());
			try {
				Run (word);
			} catch (Exception e) {
				// As in Unity, a script's exception is logged and the game goes on.
				Console.WriteLine ("? " + e.Message);
			}
		}
	}

	static void Run (string[] word)
	{
		switch (word [0]) {
		case "press":
			Engine.Press (Enum.Parse<KeyCode> (word [1]));
			break;
		case "release":
			Engine.Release (Enum.Parse<KeyCode> (word [1]));
			break;
		case "frames":
			for (int i = int.Parse (word [1]); i > 0 && !Engine.QuitRequested; i--) {
				Engine.Step ();
			}
			break;
		case "load":
			Engine.Load (word [1]);
			break;
		case "send":
			GameObject target = Engine.Find (word [1]) ?? throw new ArgumentException ("no active object " + word [1]);
			object arg = null;
			if (word.Length > 3) {
				if (float.TryParse (word [3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float number)) {
					arg = number;
				} else {
					GameObject other = Engine.Find (word [3]) ?? throw new ArgumentException ("no active object " + word [3]);
					arg = word [2].StartsWith ("OnCollision") ? Scenes.Contact (target, other) : (object)other.GetComponent<Collider2D> ();
				}
			}
			Engine.StartPending ();
			if (!target.SendMessage (word [2], arg)) {
				Console.WriteLine ("? no receiver for " + word [2]);
			}
			break;
		default:
			throw new ArgumentException ("unknown command " + word [0]);
		}
	}
}
