/*
 * Kills this zombie once the boss enters its dying state, by setting its zombieBehavior health to
 * 0. The isDie flag makes this happen only once.
 */
using UnityEngine;

public class ZombieDieAfterBoss : MonoBehaviour {

	private ZombieBossScript script;
	private bool isDie;

	void Start () {
		script = FindObjectOfType<ZombieBossScript> ();
	}
	
	void Update () {
		if (script.isDie && !isDie) {
			GetComponent<zombieBehavior> ().health = 0;
			isDie = true;
		}
	}
}
