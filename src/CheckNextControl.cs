using UnityEngine;

/// <summary>
/// Counts the enemies that die in the level and, when all of them are dead, opens the way on.
/// </summary>
public class CheckNextControl : MonoBehaviour {
	public static CheckNextControl Instance;
	public int countEnemy;
	public GameObject next;
	int countDie;

	void Start () {
		Instance = this;
		countDie = 0;
	}

	public void Check () {
		countDie++;
		if (countDie >= countEnemy) {
			next.SetActive (true);
		}
	}
}
