// Replacement for NGUI's UISprite and NGUITools (outside code), with what this game's scripts call.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public static class NGUITools
{
	/// <summary>
	/// Both ends included.
	/// </summary>
	public static int RandomRange (int min, int max)
	{
		return Random.Range (min, max + 1);
	}
}
