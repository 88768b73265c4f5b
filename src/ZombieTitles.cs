/*
 * Credits roll. On the first Update it launches the titles upward with one impulse and grants the
 * good or bad ending achievement depending on the Sock flag, which it then clears. When the titles
 * reach a Finish trigger for the first time ever, it unlocks the Berserk boost and waits for Fire.
 * Otherwise, or after Fire, it fades to black and loads Menu one second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZombieTitles : MonoBehaviour {

	private Transform titles;

	public float speed;
	private Rigidbody2D rigid;
	private bool isForceAdd, isNewBoost;
	public Animator blackout;
	private float tmr;

	public GameObject newBoost;

	void Start () {
		titles = gameObject.transform;
		gameObject.SetActive (true);
		rigid = GetComponent<Rigidbody2D> ();
	}
	
	void Update () {
		if (isNewBoost && Input.GetButtonDown ("Fire")) {
			blackout.SetBool ("Black", true);
			tmr = Time.time + 1f;
		}
		if (!isForceAdd) {
			rigid.AddForce (new Vector3 (0, speed, 0), ForceMode2D.Impulse);
			isForceAdd = true;
			if (PlayerPrefs.GetInt ("Sock") == 1) {
				Steamworks.SteamUserStats.SetAchievement ("ACH_ZOMBIE_GOOD");
				Steamworks.SteamUserStats.StoreStats ();
				PlayerPrefs.DeleteKey ("Sock");
			} else {
				Steamworks.SteamUserStats.SetAchievement ("ACH_ZOMBIE_BAD");
				Steamworks.SteamUserStats.StoreStats ();
			}
		}
			
		// tmr stays 0 until a fade starts, so 0 means no menu load is pending.
		if (tmr != 0 && Time.time > tmr) {
			SceneManager.LoadScene ("Menu");
		}

	}

	private void OnTriggerEnter2D(Collider2D coll){
		if (coll.tag == "Finish" && !isNewBoost) {
			if (PlayerPrefs.GetInt ("BerserkBoost") == 0) {
				newBoost.SetActive (true);
				PlayerPrefs.SetInt ("BerserkBoost", 1);
				isNewBoost = true;
			} else {
				blackout.SetBool ("Black", true);
				tmr = Time.time + 1f;
			}
		}
	}
}
