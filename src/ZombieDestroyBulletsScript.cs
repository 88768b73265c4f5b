/*
 * Destroys any object tagged "NPCDestroy" that enters this object's 2D trigger.
 */
using UnityEngine;

public class ZombieDestroyBulletsScript : MonoBehaviour { //bad idea. used once

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "NPCDestroy")
        {
            Destroy(coll.gameObject);
        }
    }
}
