using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Rookie metal steps; same timing as the asphalt script, gated by the "Metall" trigger.
/// </summary>
public class rookieFootsteps_metall : MonoBehaviour {
	public AudioClip[] FootSteps;					// файлы (wav)
	private float StepTime;							// интервалы между шагами

	public AudioSource audioSource;					// set in editor
	
	private RookieBehavior rookie;
	
	//ANIM
	public bool stepping;							//для того, чтобы определить(остановиться), прошёл ли шаг
	public bool isMetall;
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
		// Surface flag is read only when a step starts, so leaving metal mid-step still lets that
		// step finish.
		if(isMetall) {
			stepping = true;
			audioSource.PlayOneShot(FootSteps[UnityEngine.Random.Range(0, FootSteps.Length)]);
			yield return new WaitForSeconds(StepTime);
			stepping = false;
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		
		// Enter and exit are not counted, so overlapping two "Metall" areas clears the flag on
		// leaving either.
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
