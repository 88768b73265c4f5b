/*
 * Dialogue trigger. When the player enters, it labels the speaker, green for Anonimus and white
 * otherwise, translated when Rus is 1. It then freezes the player and loads theText into the
 * shared ZombieTextBox, showing it from startLine to the last line. With a labirint attached it
 * also passes the labyrinth's last line and shows that line in the dictionary's quest text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewMessageActivateZombie : MyTextClass {

	public Text nameText;
	private string personName;
	private playerZombieBehavior player;
	private bool startReading;
	public LabirintScript labirint;
	public int startLine, endLine;
	private ZombieTextBox theTextBox;
	private ZombieDictionaryZnaks dictionary;
	private GameObject questTextObject;

	public Animator anim;

	public bool isThatAnonimus, destroyAfterPlayed;

	void OnEnable(){
		theTextBox = FindObjectOfType<ZombieTextBox> ();
		// These lookups run on every enable, so the references are found again when the object is
		// re-enabled.
		player = FindObjectOfType<playerZombieBehavior> ();
	}

	void Start(){
		// dictionary is looked up here: for the name text when none is assigned, and for the
		// quest text of a labyrinth.
		if (nameText == null || labirint != null) {
			dictionary = 
				GameObject.FindGameObjectWithTag ("GameController").GetComponent<ZombieDictionaryZnaks> (); 
		}
		if (nameText == null) {
			nameText = dictionary.getDialogName ();
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			if (anim != null) {
				theTextBox.anim = anim;
				anim.SetBool ("Move", true);
			}
			if (isThatAnonimus) {
				nameText.color = new Color32 (0, 255, 0, 255);
				personName = "Anonimus:";
			} else {
				nameText.color = new Color32 (255, 255, 255, 255);
				personName = "FartMan:";
			}
			if(PlayerPrefs.GetInt("Rus") == 1){
				personName = LocakizationManagerUI.translate (personName);
			}
			nameText.text = personName;
			player.canMove = false;
			player.blinkFloat = 0;
			player.overlapping ();
			if (labirint != null) {
				theTextBox.ReloadScript (theText, labirint.lastLine);
				dictionary.questText.text = labirint.lastLine;
				questTextObject = dictionary.questText.gameObject;
				questTextObject.SetActive (true);
			} else {
				theTextBox.ReloadScript (theText);
			}
			// endLine is recomputed from the loaded lines on each entry, so 5 lines give 4.
			// startLine still comes from the inspector.
			endLine = theTextBox.textLines.Length - 1;
			theTextBox.currentLine = startLine;
			theTextBox.endAtLine = endLine;
			theTextBox.EnableTextBox ();
		}
	}

	private void OnTriggerExit2D(Collider2D coll){
		// Leaving hides the trigger only when destroyAfterPlayed is set, so the dialogue plays
		// once. Otherwise it replays on every entry.
		if (coll.tag == "Player" && destroyAfterPlayed) {
			gameObject.SetActive (false);
		}
	} 
}
