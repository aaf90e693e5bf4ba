using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, with the program's scenes.
/// </summary>
public abstract class GameTest
{
	protected GameTest ()
	{
		Scenes.Install ();
		Engine.Reset ();
	}

	protected static void Frames (int count, float deltaTime = 1 / 60f)
	{
		for (int i = 0; i < count; i++) {
			Engine.Step (deltaTime);
		}
	}

	/// <summary>
	/// Loads the scene and runs its first frame, where Start runs.
	/// </summary>
	protected static void Open (string scene)
	{
		Engine.Load (scene);
		Engine.Step ();
	}

	protected static GameObject Find (string name)
	{
		return Engine.Find (name);
	}

	protected static T Get<T> (string name) where T : class
	{
		return Find (name).GetComponent<T> ();
	}

	protected static void Send (string name, string message, object arg = null)
	{
		Assert.True (Find (name).SendMessage (message, arg));
	}

	protected static void Tap (KeyCode key)
	{
		Engine.Press (key);
		Engine.Step ();
	}

	protected static bool Said (string line)
	{
		return Engine.Lines.Contains (line);
	}

	protected static int Count (string line)
	{
		return Engine.Lines.Count (l => l == line);
	}
}
