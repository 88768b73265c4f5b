/*
 * Key pickup. Touching it sets the player's haveKey, blanks the sprite and shows the text in the
 * notification. Update hides the notification 1.5 seconds later and then destroys the key. Before
 * any pickup, the same timer hides the notification 1.5 seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakeKeyZombie : MonoBehaviour {

	public playerZombieBehavior player;
	public GameObject notification;
	private float tmr;
	private bool isNotification = true, isDestroy;

	public string text;

	void Start () {
		tmr = Time.time + 1.5f;
	}

	void Update () {
		if (isNotification && tmr < Time.time) {
			notification.SetActive (false);
			if (isDestroy) {
				Destroy (gameObject);
			}
			isNotification = false;
		}
	}

	private void OnTriggerEnter2D(Collider2D coll){
		if (coll.tag == "Player") {
			isDestroy = true;
			player.haveKey = true;
			if (PlayerPrefs.GetInt ("Rus") == 1) {
				text = LocakizationManagerUI.translate (text);
			}
			notification.SetActive (true);
			notification.GetComponent<Text> ().text = text;
			GetComponent<SpriteRenderer> ().sprite = null;
			isNotification = true;
			tmr = Time.time + 1.5f;
		}
	}
}
