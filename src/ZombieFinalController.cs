/*
 * On a restart of the final scene, flagged by finalRestart set to 1, it clears the flag and skips
 * the first cinematic. It switches straight to the gameplay camera, persons, canvas and the
 * damaged mystery; otherwise the scene starts unchanged.
 */
using UnityEngine;

public class ZombieFinalController : MonoBehaviour {

	public GameObject cinematic2, mainCam, cinemCam, persons, cinematic1, canvas, damagedMystery;

	void Start () {
		if (PlayerPrefs.GetInt ("finalRestart") == 1) {
			Debug.Log ("Restart");
			PlayerPrefs.SetInt ("finalRestart", 0);
			cinematic1.SetActive (false);
			cinemCam.SetActive (false);
			persons.SetActive (true);
			mainCam.SetActive (true);
			canvas.SetActive (true);
			damagedMystery.SetActive (true);
		}
	}
}
