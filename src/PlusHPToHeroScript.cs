/*
 * When a Player-tagged collider enters, plays the boost sound through the player's HeroBehavior,
 * adds one to the entering collider's curHealth and destroys this object.
 */
using UnityEngine;

public class PlusHPToHeroScript : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehavior>().burpBoostSoundPlay();
            coll.GetComponent<HeroBehavior>().curHealth++;
           
            Destroy(gameObject);
        }
    }
}
