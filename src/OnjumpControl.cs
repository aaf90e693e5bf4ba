using UnityEngine;

/// <summary>
/// A trigger that makes an enemy moving in directionJump jump with vertical speed forceJump.
/// </summary>
public class OnjumpControl : MonoBehaviour {
	public int directionJump;
	public float forceJump;
}
