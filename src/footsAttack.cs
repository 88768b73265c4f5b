/*
 * Sends Damage 2 upward when a non-trigger collider named Solid Skunk1 enters.
 */
using UnityEngine;

public class footsAttack : MonoBehaviour {
	private int dmg = 2;
	
	void OnTriggerEnter2D(Collider2D col) {
		if(!col.isTrigger && col.gameObject.name == "Solid Skunk1") {
			col.SendMessageUpwards("Damage", dmg);
		}
	}
}
