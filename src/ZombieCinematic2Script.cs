/*
 * Runs the ending cinematic as a chain of stages on its own Animator. The stages are: waiting for
 * the helicopter dialogue, moving to the person dialogue, the alternating hero and mystery
 * dialogue, and entering the helicopter. The flags isHelDialog, isToPersonDialog,
 * isDialogMysteryAndHero and isToHelicopter mark the stages. Update advances the dialogue, and
 * Skip jumps from the furthest flag set to the next stage. The Sock preference chooses between the
 * secret speech with the sock scenes and the average speech.
 */
using UnityEngine;

public class ZombieCinematic2Script : MonoBehaviour {

	private Animator anim;

	private bool isHelDialog, isDialogStart, isDialogMysteryAndHero, isToPersonDialog, isToHelicopter, isFlyAway, isHasSock;
	public int textPoint;
	private float tmr;

	public Transform heroPlayer;
	public GameObject music, mainCam, gamePersons, heroTextBox, mysteryTextBox, sock, damagedMystery, sockMystery, credits, creditsRus;
	public SceneTextControl textControl;
	public Animator blackout, heroAnim, mysteryAnim, helicDoor;
	public TextAsset[] averageSpeech, averageSpeechRus;
	public TextAsset[] secretSpeech, secretSpeechRus;
	private Animator sockAnim;
    

    private void Start()
    {
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            averageSpeech = averageSpeechRus;
            secretSpeech = secretSpeechRus;
            credits = creditsRus;
        }
        heroPlayer.position = new Vector3(0.124f, -0.089f);
        anim = GetComponent<Animator>();
		heroAnim.SetBool ("Idle", true);
		gamePersons.SetActive (false);
		mainCam.SetActive (false);
		isHasSock = PlayerPrefs.GetInt ("Sock") == 1 ? true : false;
		anim.SetBool ("HasSock", isHasSock);
		sockAnim = sock.GetComponent<Animator> ();
	}

	void Update () {
		// skip
		if (Input.GetButtonDown ("Skip")) {
			// Skip checks the flags from the latest stage backward, so it acts on the furthest
			// stage reached. The final else covers the opening wait before any dialogue.
			if (isFlyAway) {
				anim.SetBool ("FlyAway", true);
			} else if (isToHelicopter) {
				helicDoor.SetBool ("Open", true);
				anim.SetBool ("EnterHel", true);
			} else if (isDialogMysteryAndHero) {
				mysteryAnim.SetBool ("Talk", false);
				heroAnim.SetBool ("Talk", false);
				textControl.DisableTextBox ();
				// A textPoint of 10 passes the check of 7 or more below, so the next Update heads
				// to the helicopter.
				textPoint = 10;
			} else if (isToPersonDialog) {
				activateHeroTextBox ();
				anim.SetBool ("PersonDialog", true);
			} else if (isHelDialog) {
				toPersonDialog ();
				textControl.DisableTextBox ();
			} else {
				anim.SetBool ("HelicopterWait", true);
				activateHelicopterTextBox ();
			}
		}
		//if any dialog start
		if (isToHelicopter) {
			music.SetActive (true);
			return;
		} else if (isDialogMysteryAndHero) {
			// textPoint counts finished lines from 0 to 6, and 7 ends the dialogue. Both speech
			// arrays therefore need at least 7 entries.
			if (textPoint >= 7) {
				toHelicopter ();
			} else if (!isHasSock) {
				// tmr is pushed 0.7 seconds ahead on each dialogue frame. When the dialogue ends,
				// tmr is left 0.7 seconds past the last dialogue frame.
				tmr = Time.time + 0.7f;
				personsTalk(averageSpeech);
			} else {
				tmr = Time.time + 0.7f;
				if (textPoint == 3) {
					sock.SetActive (true);
				}
				if (textPoint == 4) {
					sockAnim.SetBool ("Fly", true);
				}
				personsTalk(secretSpeech);
			}
		} else if (isHelDialog && !textControl.textBox.activeSelf) {
			toPersonDialog ();
		}
	}

	private void toHelicopter(){
		// With the sock, the blackout stays black until tmr. From tmr to tmr + 0.4 the sock
		// mystery replaces the damaged one as the blackout lifts, and then the helicopter stage
		// starts. For example, with the last dialogue frame at 10 seconds: black until 10.7, swap
		// until 11.1.
		if (!isHasSock || tmr + 0.4f < Time.time) {
			anim.SetBool ("ToHelicopter", true);
			heroAnim.SetBool ("Idle", false);
			isToHelicopter = true;
		} else if (tmr < Time.time) {
			sockMystery.SetActive (true);
			damagedMystery.SetActive (false);
			blackout.SetBool ("Black", false);
		} else {
			blackout.SetBool ("Black", true);
		}
	}

	private void toPersonDialog(){
		anim.SetBool ("ToPersonDialog", true);
		heroAnim.SetBool ("Idle", false);
		textPoint = 0;
		isToPersonDialog = true;
	}

	private void activateHelicopterTextBox (){
		textControl.EnableTextBox ();
		isHelDialog = true;
		heroAnim.SetBool ("Open", true);
	}

	private void activateHeroTextBox(){
		heroAnim.SetBool ("Idle", true);
		isDialogMysteryAndHero = true;
	}

	private void heroTalk(TextAsset text){
		newReplic (heroAnim, text, heroTextBox);
	}

	private void mysteryTalk(TextAsset text){
		newReplic (mysteryAnim, text, mysteryTextBox);
	}

	private void newReplic(Animator anim, TextAsset text, GameObject textBox){
		// Each line takes two phases. The first call shows the box with this text. Later calls
		// wait until textControl reports the box closed, then stop the talk animation and advance
		// textPoint, so the next call starts the other speaker.
		if (!isDialogStart) {
			anim.SetBool ("Talk", true);
			textControl.changeTextBox (textBox);
			textControl.ReloadScript (text);
			textControl.EnableTextBox ();
			isDialogStart = true;
		}
		else if(!textControl.isActiveTextBox){
			anim.SetBool ("Talk", false);
			isDialogStart = false;
			textPoint++;
		}
	}

	private void openHelicDoor(){
		helicDoor.SetBool ("Open", true);
	}

	private void closeHelicDoor(){
		Destroy (heroAnim.GetComponent<SpriteRenderer> ());
		Destroy (heroAnim.GetComponent<AudioSource> ());
		sockMystery.SetActive (false);
		helicDoor.SetBool ("Open", false);
	}

	private void blackoutBlack(){
		credits.SetActive (true);
	}

	private void personsTalk(TextAsset[] texts){
		// An even textPoint gives the hero's line and an odd one the mystery's, so 3 is the
		// mystery's second line.
		if(textPoint % 2 == 0){
			heroTalk (texts [textPoint]);
		} else {
			mysteryTalk (texts [textPoint]);
		}
	}
}
