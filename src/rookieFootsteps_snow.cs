using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Rookie snow steps; same timing as the asphalt script, gated by the "Snow" trigger.
/// </summary>
public class rookieFootsteps_snow : MonoBehaviour {
	public AudioClip[] FootSteps;					// файлы (wav)
	private float StepTime;							// интервалы между шагами

	public AudioSource audioSource;					// set in editor
	
	private RookieBehavior rookie;
	
	//ANIM
	public bool stepping;							//для того, чтобы определить(остановиться), прошёл ли шаг
	public bool isSnow;
	public bool isWalking;
	
	public float tmr;
	
	// Use this for initialization
	void Start () {
		rookie = GetComponentInParent<RookieBehavior> ();
		isWalking = false;
		tmr = 0;

	}
	
	// Update is called once per frame
	void Update () {
		if(!stepping && rookie.moveSpd != 0 && !rookie.isMAtt) {
			StepTime = 0.4f;
			StartCoroutine(footfall2());
		}
		if (HeroBehaviorMGF.GGdied) {
			audioSource.Pause();
		}
	}
	
	
	IEnumerator footfall2()
	{
		// Without snow contact no sound plays and stepping stays false, so the check repeats each
		// frame.
		if(isSnow) {
			stepping = true;
			audioSource.PlayOneShot(FootSteps[UnityEngine.Random.Range(0, FootSteps.Length)]);
			yield return new WaitForSeconds(StepTime);
			stepping = false;
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		
		// Overlapping "Snow" areas are not counted; exiting one clears the flag.
		if(coll.tag == "Snow" ){
			isSnow = true;
		}
	}
	void OnTriggerExit2D(Collider2D coll){
		if(coll.tag == "Snow"){
			isSnow = false;
		}
	}
}
