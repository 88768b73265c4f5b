/*
 * Plays a random FootSteps clip every 0.4 seconds while Vertical or Horizontal is held, the
 * HeroBehaviorMGF player's maxSpeed is nonzero, its playerAttackMGF is not attacking, and this
 * object is inside an Asphalt-tagged trigger. Enter and exit events keep isGround current, and
 * footfall2 reads it as each step starts.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ss_footsteps_ground : MonoBehaviour {
	public AudioClip[] FootSteps;					// файлы (wav)
	private float StepTime;							// интервалы между шагами

	public AudioSource audioSource;					// set in editor
	
	private HeroBehaviorMGF player;
	
	//ANIM
	public bool stepping;							//для того, чтобы определить(остановиться), прошёл ли шаг
	public bool isGround;
	public bool isWalking;
	
	public float tmr;
	
	private playerAttackMGF attMGF;
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player").GetComponent<HeroBehaviorMGF> ();
		attMGF = GameObject.FindWithTag("Player").GetComponent<playerAttackMGF>();
		isWalking = false;
		tmr = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(player.maxSpeed != 0 && !attMGF.attacking && !stepping) {
			if(Input.GetButton("Vertical") || Input.GetButton("Horizontal")) {
				StepTime = 0.4f;
				StartCoroutine(footfall2());
			}
		}
	}
	
	
	IEnumerator footfall2()
	{
			// Off asphalt the coroutine ends at once without setting stepping, so Update retries
			// next frame and steps resume as soon as isGround turns true.
			if(isGround) {
				stepping = true;
				audioSource.PlayOneShot(FootSteps[UnityEngine.Random.Range(0, FootSteps.Length)]);
				yield return new WaitForSeconds(StepTime);
				stepping = false;
			}
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.tag == "Asphalt" ){
			isGround = true;
		}
	}
	void OnTriggerExit2D(Collider2D coll){
		if(coll.tag == "Asphalt"){
			isGround = false;
		}
	}
}
