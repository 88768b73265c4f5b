/*
 * Wakes the parent zombie the first time the player enters this child trigger, then destroys
 * itself so the wake-up happens only once.
 */
using UnityEngine;

public class zombieTrigger : MonoBehaviour {

    zombieBehavior zombie;
	// Use this for initialization
	void Start () {
        zombie = transform.parent.GetComponent<zombieBehavior>();
	}
	void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag.Equals("Player"))
        {
            if (zombie.isWaiting)
            {
                zombie.zombieWakeUp();
            }
            Destroy(gameObject);
        }
    }
}
