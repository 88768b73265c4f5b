/*
 * Ends the boss fight. destroyBoss removes the boss, shows its trace, hides the game canvas and
 * starts a timer. Update then sets the ZombieBlackout animator to black 1.2 seconds later. After
 * another 0.7 seconds it activates the final controller's second cinematic and lifts the blackout.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExplodeZombieBossScript : MonoBehaviour {

	private GameObject boss;
	public GameObject trace;
	private GameObject gameCanvas, cinematic;

	private Animator blackout;
	private bool isEnd;
	private float tmr;

	void Start () {
		boss = FindObjectOfType<ZombieBossScript> ().gameObject;
		blackout = GameObject.FindGameObjectWithTag ("ZombieBlackout").GetComponent<Animator> ();
		gameCanvas = GameObject.FindGameObjectWithTag ("Canvas");
		cinematic = FindObjectOfType<ZombieFinalController> ().cinematic2;
	}
	
	void Update () {
		// The later deadline is tested first, so once both hold the cinematic branch wins.
		// Clearing isEnd makes it run only once.
		if (isEnd && tmr + 0.7f < Time.time) {
			cinematic.SetActive (true);
			isEnd = false;
			blackout.SetBool ("Black", false);
		} else if (isEnd && tmr < Time.time) {
			blackout.SetBool ("Black", true);
		}
	}

	private void destroyBoss(){
		Destroy (boss);
		trace.SetActive (true);
		isEnd = true;
		tmr = Time.time + 1.2f;
		gameCanvas.SetActive (false);
	}
}
