/*
 * Destroys the whole GameObject this component sits on when Dis runs.
 */
using UnityEngine;

public class destroythis : MonoBehaviour {
	void Dis(){
		Destroy (this.gameObject);
	}
}
