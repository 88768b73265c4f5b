/*
 * Damage area for the boss's attacks. Trigger events track whether the player is inside, and
 * damagePlayer hurts the player only then. The Attack animation plays on every call, and a
 * coroutine clears it 0.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieFallAttackTrace : MonoBehaviour {

	private Animator anim;
	public int dmg;
	public bool isInColl;
	private playerZombieBehavior playerBeh;

	void Start () {
		anim = GetComponent<Animator> ();
		playerBeh = FindObjectOfType<playerZombieBehavior> ();
	}

	private IEnumerator turnOffAttack(){
		yield return new WaitForSeconds (0.2f);
		cancelFallAttack ();
	}

	private void cancelFallAttack(){
		setDamageAnim (false);
	}

	public void damagePlayer(){
		if (isInColl) {
			playerBeh.Damage (dmg);
		}
		setDamageAnim (true);
	}

	private void setDamageAnim(bool isDamage){
		// anim is null when this object has no Animator; damage and the timer still run.
		if (anim != null) {
			anim.SetBool ("Attack", isDamage);
		}
		if (isDamage) {
			StartCoroutine (turnOffAttack ());
		}
	}

	private void OnTriggerEnter2D(Collider2D coll){
		if (coll.tag == "Player") {
			isInColl = true;
		}
	}

	private void OnTriggerExit2D(Collider2D coll){
		if (coll.tag == "Player") {
			isInColl = false;
		}
	}
}
