/*
 * Plays a random FootSteps clip every 0.4 seconds while Vertical or Horizontal is held and this
 * object is inside a Metall-tagged trigger. The HeroBehaviorMGF player must have nonzero maxSpeed
 * and not be attacking, and both static pause flags, BossFightArea.isPaused and
 * HeroBehaviorMGF.OnPause, must be false for a new step to start.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ss_footsteps_metall : MonoBehaviour {
	public AudioClip[] FootSteps;					// файлы (wav)
	private float StepTime;							// интервалы между шагами

	public AudioSource audioSource;					// set in editor
	
	private HeroBehaviorMGF player;
	
	//ANIM
	public bool stepping;							//для того, чтобы определить(остановиться), прошёл ли шаг
	public bool isMetall;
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
		if(player.maxSpeed != 0 && !BossFightArea.isPaused && !attMGF.attacking && !HeroBehaviorMGF.OnPause) {
			if(!stepping  ) {
				if(Input.GetButton("Vertical") || Input.GetButton("Horizontal")) {
					StepTime = 0.4f;
					StartCoroutine(footfall2());
				}
			}
		}
	}
	
	
	IEnumerator footfall2()
	{
			// Off metal the coroutine returns immediately without setting stepping, so each frame
			// starts a new check until isMetall turns true.
			if(isMetall) {
				stepping = true;
				audioSource.PlayOneShot(FootSteps[UnityEngine.Random.Range(0, FootSteps.Length)]);
				yield return new WaitForSeconds(StepTime);
				stepping = false;
			}
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		
		if(coll.tag == "Metall" ){
			isMetall = true;
		}
	}
	void OnTriggerExit2D(Collider2D coll){
		if(coll.tag == "Metall"){
			isMetall = false;
		}
	}
}
