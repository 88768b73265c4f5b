/*
 * Flies the hero upward on a fuel timer, with sideways steering and a restart or win ending.
 * Update shows a roughly three-second countdown, then clears isStart so FixedUpdate starts
 * draining fuel and allows steering. FixedUpdate thrusts while deadTmr is still ahead of
 * Time.time, then coasts with falling speed. Pea triggers push deadTmr later. tmrWin is reused
 * three ways: as the countdown clock, then as time spent above the goal height, then as the win
 * start time.
 */
using UnityEngine;
using UnityEngine.UI;


public class HeroBehaviorFly : MonoBehaviour {
	public float maxSpeed;
	private bool isFacingRight = true;
	Animator anim;
	public Animator blackout;
	public Animator handAnim;
	public GameObject mouth;
	public GameObject endText;
	Vector2 direction;
	public Text text;
	public Transform fartUI;
	public Transform mainCamera;
	public Transform cameraPoint;
	public GameObject fartUIAll;
	public float tmrWin;
	float timerInert;
	float timeDifference;
	float StartTimer;
	float deadTmr = 0f;
	bool isStart = true;
	bool isStartText = true;
	public static bool isWinner = false;
	bool isDie;
	bool firePressed;
	bool isFinish;
	bool isWin;
	AudioSource audioSource;
	public AudioClip takePeasAudio;
	public AudioClip takeLuckyPeasAudio;

	// Use this for initialization
	void Start () 
	{
		audioSource = GetComponent<AudioSource> ();
		// deadTmr is the absolute time when thrust ends. Once play begins, FixedUpdate caps the
		// remaining time at 3 s.
		deadTmr = Time.time + 8f; 
		timeDifference = deadTmr - Time.time; 
		StartTimer = Time.time;
		anim = GetComponent <Animator> ();
		direction.y = 1f;
		// A static field keeps its value across scene loads, so it is reset here.
		isWinner = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A press is kept for the next physics step, which need not run in this frame.
		if (Input.GetButtonDown ("Fire")) firePressed = true;
		if (isStartText) 
		{
			tmrWin = Time.time - StartTimer;
			// After 3.02 s the text hides and tmrWin returns to 0, ready to count time above the
			// goal height.
			if (tmrWin >= 3.02) 
			{
				text.enabled = false;
				tmrWin = 0;
				isStartText = false;
			} 
			else if (tmrWin >= 2f) 
			{
				text.text = "GO!";
				if (PlayerPrefs.GetInt ("Rus") == 1) 
				{
					text.text = LocakizationManagerUI.translate (text.text);
				}
				text.fontSize = 70;
				// Clearing isStart lets FixedUpdate drain fuel and read steering.
				isStart = false;
			} 
			else if (tmrWin >= 1f) 
			{
				text.text = "Steady!";
				if (PlayerPrefs.GetInt ("Rus") == 1) 
				{
					text.text = LocakizationManagerUI.translate (text.text);
				}
				text.fontSize = 50;
			}
		}
	}

	void FixedUpdate()
	{
		if (isWin) 
		{
			// Branches are checked latest-first. If Win runs at t=10, tmrWin is 10.7: the camera
			// moves from 10.7, the hand animates from 11.3, and the mouth and end text appear from
			// 11.5.
			if (tmrWin + 0.8 < Time.time) 
			{
				mouth.SetActive (true);
				endText.SetActive (true);
			} 
			else if (tmrWin + 0.6 < Time.time) 
			{
				handAnim.enabled = true;
			} 
			else if (tmrWin < Time.time) 
			{
				audioSource.Stop ();
				fartUIAll.SetActive (false);
				mainCamera.position = new Vector3 (cameraPoint.position.x, cameraPoint.position.y, -10);
				blackout.SetBool ("Black", false);
			}
		} 
		else if (isDie) 
		{
			if (firePressed) 
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene ("Fly");

			}
		} 
		else 
		{
			if (transform.position.y > 178.6) 
			{
				isWinner = true;
				// Time above the height accumulates and is not reset if the hero drops back below
				// it.
				tmrWin += Time.deltaTime;
				if (tmrWin >= 3f) 
				{
					Win ();
				}
			}
			if (!isStart && !isFinish) 
			{
				timeDifference = deadTmr - Time.time;
				if (timeDifference < 0f) 
				{
					timeDifference = 0f;
				} 
				else if (timeDifference > 3f) 
				{
					deadTmr = Time.time + 3f;
					timeDifference = 3f;
				}
				// 3 s of fuel gives a gauge scale of about 10.
				fartUI.localScale = new Vector3 (timeDifference * 3.33333f, 1, 1);
			}
			if (timeDifference > 0f) 
			{
				timerInert = 0;
				transform.Translate (direction * maxSpeed * Time.deltaTime);
				anim.SetBool ("Fly", true);
			} 
			else 
			{
				audioSource.Pause ();
				anim.SetBool ("Fly", false);
				// Speed falls by the seconds spent coasting. With maxSpeed 5, after 2 s the hero
				// moves at 3, and past 5 s it moves downward.
				transform.Translate (direction * (maxSpeed - timerInert) * Time.deltaTime);
				timerInert += Time.deltaTime;
			}
			if (isStart == false) 
			{
				float move = Input.GetAxis ("Horizontal");
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (move * maxSpeed * 0.79f, GetComponent<Rigidbody2D> ().velocity.y);
				if (move > 0 && !isFacingRight) 
				{
					Flip ();
				} 
				else if (move < 0 && isFacingRight) 
				{
					Flip ();
				}
			}
		}
		// Cleared every physics step, so a press counts only in the next step after it.
		firePressed = false;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "GreenPeas") 
		{
			// Out of fuel, a pea resumes the audio and gives 2 s. Otherwise it adds 1.15 s, still
			// subject to the 3 s cap.
			if (timeDifference <= 0f) 
			{
				audioSource.UnPause ();
				audioSource.PlayOneShot (takeLuckyPeasAudio);
				Destroy (col.gameObject);
				deadTmr = Time.time + 2f;
			} 
			else 
			{
				audioSource.PlayOneShot (takePeasAudio);
				Destroy (col.gameObject);
				deadTmr = deadTmr + 1.15f;
			}
		} 
		else if (col.tag == "NPCDestroy") 
		{
			Die ();
		} 
		else if (col.tag == "Finish") 
		{
			isFinish = true;
			// isFinish stops the fuel update, so timeDifference stays at 3 and the hero keeps
			// climbing slowly.
			timeDifference = 3f;
			maxSpeed = 0.65f;
		}
	}

	void Flip()
	{
		isFacingRight = !isFacingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	void Die()
	{
		isDie = true;

		if (PlayerPrefs.GetInt ("Rus") == 1) 
		{
			text.text = "Нажмите \"Огонь\" для рестарта";
			text.fontSize = 24;
		} 
		else 
		{
			text.text = "Press \"Fire\" for restart";
			text.fontSize = 28;
		}
		text.enabled = true;
	}

	void Win()
	{
		blackout.SetBool ("Black", true);
		tmrWin = Time.time + 0.7f;
		isWin = true;
	}
}
