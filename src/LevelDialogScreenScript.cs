/*
 * Shows a level-result dialog: Start reveals as many level entries as the count stored under
 * playerPrefsName, and Skip or Pause hides the dialog and reselects myButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDialogScreenScript : MonoBehaviour {

	public GameObject[] unknown;
	public GameObject[] levels;

	public ZombieSelectButton selectButton;
	public GameObject myButton;

	public string playerPrefsName;

	void Start () {
		// A missing key reads as 0, so every entry stays hidden.
		int levelStars = PlayerPrefs.GetInt (playerPrefsName);
		for (int i = 0; i < levelStars; i++) {
			levels [i].SetActive (true);
			unknown [i].SetActive (false);
		}
	}

	void Update(){
		if (Input.GetButtonDown ("Skip") || Input.GetButtonDown ("Pause")) {
			selectButton.selectButton(myButton);
			gameObject.SetActive (false);
		}
	}
}
