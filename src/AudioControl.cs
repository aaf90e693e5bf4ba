using UnityEngine;

/// <summary>
/// Plays the game's sounds by name. The first one made lives through scene loads, and a copy in a
/// later scene removes itself.
/// </summary>
public class AudioControl : MonoBehaviour {
	public static AudioControl Instance;
	public AudioSource source;
	public AudioClip[] clips;

	void Awake () {
		if (Instance != null && Instance != this) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void OpenSound (string nameSound) {
		for (int i = 0; i < clips.Length; i++) {
			if (clips [i].name == nameSound) {
				source.PlayOneShot (clips [i]);
			}
		}
	}
}
