using UnityEngine;

public class DoYouHaveKey : MonoBehaviour {

    //this script does: when NPC die we can make key in the place. Thats how we get key in the first level in second mode

    public GameObject target;
    public GameObject key; //there should be a key object that spawns when target(NPC) is dead
    public GameObject keyNotification; //notification that key is spawned
    Vector3 targPosition;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // A destroyed Unity object compares equal to null, so this runs once the NPC is destroyed.
        if (target == null)
        {
            key.SetActive(true);
            keyNotification.SetActive(true);
            Destroy(gameObject); //Destroying this object to stop the loop
        }
        else
        {
            // Keeps the hidden key on the NPC so it appears where the NPC died.
            key.transform.position = target.transform.position; //Update position
        }
	}
}
