using UnityEngine;

public class OpenGateAndMakeNewGromkogovor : MonoBehaviour {

    //this script is for the second level in second mode: 
    //when player enter some range, makes new NPC texts and destroy first NPC texts and disable current object 

    public playerZombieBehavior player;
    public GameObject newGromk;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Only opens for a player who already holds the key.
        if (coll.tag == "Player" && player.haveKey)
        {
            // Destroy takes effect at the end of the frame, so the next line still runs.
            Destroy(gameObject);
            newGromk.SetActive(true);
        }
    }
}
