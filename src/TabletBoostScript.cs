/*
 * A pickup that switches on the noise object from MainGameScore when the Player touches it, then
 * removes itself.
 */
using UnityEngine;

public class TabletBoostScript : MonoBehaviour {

	private GameObject noise;

	void Start () {
		noise = FindObjectOfType<MainGameScore> ().noise;
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.CompareTag ("Player")) {
			noise.SetActive (true);
			Destroy (gameObject);//включить помехи и убрать бонус
		}
	}
}
