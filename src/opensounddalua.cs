/*
 * Plays the "dalua" sound through AudioControl when OpenSound runs.
 */
using UnityEngine;

public class opensounddalua : MonoBehaviour {

	void OpenSound(){
		AudioControl.Instance.OpenSound ("dalua");
	}
}
