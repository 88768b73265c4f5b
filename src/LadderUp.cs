/*
 * Plays a random footstep clip at most every 0.49 seconds while the Vertical button is held, the
 * SSBeh_new player on the Player-tagged object has nonzero maxSpeed and EventTrigger.isTalk is
 * false. Update starts footfall2, whose stepping flag blocks new starts until its wait ends.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LadderUp : MonoBehaviour {

	public AudioClip[] FootSteps;					// файлы
	private float StepTime;							// интервалы между шагами
	
	public AudioSource audioSource;					// set in editor
	
	private SSBeh_new player;
	
	public bool stepping;
	public bool isGround;
	
	public bool isWalking;
	
	public float tmr;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player").GetComponent<SSBeh_new> ();
		isWalking = false;
		tmr = 0;
	}
	
	// Update is called once per frame
	void Update () {
			if(player.maxSpeed != 0 && !stepping) {
				if(Input.GetButton("Vertical") && !EventTrigger.isTalk) {
					StepTime = 0.49f;
					StartCoroutine(footfall2());
				}
			}
	}
	
	
	IEnumerator footfall2()
	{
			stepping = true;
			// Random.Range with ints excludes the upper bound, so any clip can be picked;
			// FootSteps must hold at least one clip.
			audioSource.PlayOneShot(FootSteps[UnityEngine.Random.Range(0, FootSteps.Length)]);
			yield return new WaitForSeconds(StepTime);
			stepping = false;
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		
			if(coll.tag == "Asphalt"){
				isGround = true;
			}
	}
	void OnTriggerExit2D(Collider2D coll){
			if(coll.tag == "Asphalt"){
				isGround = false;
			}
	}
}
