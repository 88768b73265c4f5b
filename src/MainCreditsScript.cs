/*
 * Plays the scrolling credits: each enable puts the roll back at its start, fades to black and
 * pauses the menu music. Reaching a Finish trigger or pressing Skip or Fire starts the fade back,
 * and 0.85 s later the credits close and the music resumes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MainCreditsScript : MonoBehaviour {
	
	private Transform titles;
	public float speed;
	private Rigidbody2D rigid;
	private bool isForceAdd;

	public Animator blackout; 
	private float tmr;

	private Vector3 start;
	public ZombieSelectButton selectButton;

	public GameObject creditButton;
	public GameObject mainCredits;
	public AudioSource mainMusic;

	void Awake(){
		start = transform.position;
	}

	void Start () {
		titles = gameObject.transform;
		gameObject.SetActive (true);
		rigid = GetComponent<Rigidbody2D> ();
	}
		
	void OnEnable(){
		transform.position = start;
		blackout.gameObject.SetActive (true);
		blackout.SetBool ("Black", true);
		EventSystem.current.SetSelectedGameObject (null);
		isForceAdd = false;
		mainMusic.Pause ();
	}
		
	void Update () {
		// isForceAdd is cleared in OnEnable, so the upward impulse is applied once per showing.
		if (!isForceAdd) {
			rigid.AddForce (new Vector3 (0, speed, 0), ForceMode2D.Impulse);//начать двигать титры
			isForceAdd = true;
		}
		// A tmr of 0 means no close is pending; endTitles at Time.time 10 sets it to 10.85.
		if (tmr != 0) {
			if (tmr < Time.time) {
				tmr = 0;
				blackout.gameObject.SetActive (false);
				selectButton.selectButton (creditButton);//возраащем выделение кнопке и выключаем титры
				mainCredits.SetActive (false);
				mainMusic.UnPause ();
			}
		}
		else{
			if (Input.GetButtonDown ("Skip") || Input.GetButtonDown ("Fire")) {//если нажать кнопку, закончить титры
				endTitles ();
			}
		}
	}
		
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.tag == "Finish") {//если титры дошли да низа, закандчиваем титры
			endTitles ();
		}
	}

	private void endTitles(){
		blackout.SetBool ("Black", false);
		tmr = Time.time + .85f;
	}
}
