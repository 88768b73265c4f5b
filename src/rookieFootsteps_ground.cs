using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Rookie asphalt steps every 0.4 s while it moves and is not melee attacking; sibling scripts
/// cover metal and snow.
/// </summary>
public class rookieFootsteps_ground : MonoBehaviour {
	public AudioClip[] FootSteps;					// файлы (wav)
	private float StepTime;							// интервалы между шагами

	public AudioSource audioSource;					// set in editor
	
	private RookieBehavior rookie;
	
	//ANIM
	public bool stepping;							//для того, чтобы определить(остановиться), прошёл ли шаг
	public bool isGround;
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
		// A new coroutine starts every frame while not stepping; the surface check inside decides
		// whether a sound plays.
		if(!stepping && rookie.moveSpd != 0 && !rookie.isMAtt) {
			StepTime = 0.4f;
			StartCoroutine(footfall2());
		}
		// Pauses the whole source on hero death, cutting off steps mid-clip.
		if (HeroBehaviorMGF.GGdied) {
			audioSource.Pause();
		}
	}
	
	
	IEnumerator footfall2()
	{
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
