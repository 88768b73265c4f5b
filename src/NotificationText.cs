/*
 * Shows a text popup while the player stands in this trigger. On entry every Text under canvasText
 * gets this object's text, translated in Start when Rus is 1, and the canvas is shown. Pressing
 * Fire, leaving or destroying the object hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationText : MonoBehaviour {

	public GameObject canvasText;
	private Text[] textUIs;

	public string text;
	private bool isPlayerInTrigger;

	/// <summary>
	/// The canvas is found and its Text components are gathered here, before Start hides it,
	/// because the tag lookup only finds active objects.
	/// </summary>
	private void Awake(){
		if (canvasText == null) {
			canvasText = GameObject.FindGameObjectWithTag ("ZombieNotification");
		}
		textUIs = canvasText.GetComponentsInChildren<Text> ();
	}

	private void Start(){
		canvasText.SetActive (false);
		if (PlayerPrefs.GetInt ("Rus") == 1) {
			text = LocakizationManagerUI.translate (text);
		}
	}

	void Update () {
		if (isPlayerInTrigger && Input.GetButtonDown ("Fire")) {
			canvasText.SetActive (false);
		}
	}

	private void OnTriggerEnter2D(Collider2D coll){
		if (coll.tag == "Player") {
			isPlayerInTrigger = true;
			refreshTexts ();
		}
	}

	private void OnTriggerExit2D(Collider2D coll){
		if (coll.tag == "Player") {
			isPlayerInTrigger = false;
			canvasText.SetActive (false);
		}
	}

	private void OnDestroy(){
		if (canvasText != null) {
			canvasText.SetActive (false);
		}
	}

	public void refreshTexts(){
		// This only shows the popup while the player is inside, so a call made after the player
		// has left does nothing.
		if (isPlayerInTrigger) {
			foreach (Text uiText in textUIs) {
				uiText.text = text;
			}
			canvasText.SetActive (true);
		}
	}
}
