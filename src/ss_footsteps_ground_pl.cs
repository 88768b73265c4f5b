/*
 * Same stepping loop for an SSBeh_new player: every 0.4 seconds a random FootSteps clip plays
 * while a move button is held, maxSpeed is nonzero, player.attacking is false and an Asphalt
 * trigger holds isGround true.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ss_footsteps_ground_pl : MonoBehaviour {
	public AudioClip[] FootSteps;					// файлы (wav)
	private float StepTime;							// интервалы между шагами

	public AudioSource audioSource;					// set in editor
	
	private SSBeh_new player;
	
	//ANIM
	public bool stepping;							//для того, чтобы определить(остановиться), прошёл ли шаг
	public bool isGround;
	public bool isWalking;
	
	public float tmr;

	private playerAttackMGF attMGF;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player").GetComponent<SSBeh_new> ();
		attMGF = GameObject.FindWithTag("Player").GetComponent<playerAttackMGF>();
		isWalking = false;
		tmr = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(player.maxSpeed != 0 && !player.attacking && !stepping) {
			if(Input.GetButton("Vertical") || Input.GetButton("Horizontal")) {
				StepTime = 0.4f;
				StartCoroutine(footfall2());
			}
		}
	}
	
	
	IEnumerator footfall2()
	{
			if(isGround) {
				// stepping is set before the clip and cleared after StepTime, so at most one step
				// plays per 0.4 s however the buttons are pressed; off asphalt nothing is set and
				// Update retries each frame.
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
