using UnityEngine;

/// <summary>
/// Each Fire press inside the trigger moves the player between roof and floor.
/// </summary>
public class ZombieTeleport : MonoBehaviour {

    //this script teleports player from roof object to floor object.
    //if we teleport player to roof we be able to hide Zombie in floor object

    public Transform playerTransform;
    public Transform roofTransform;
    public Transform floorTransform;
    public GameObject zombie; //zombie that we need to hide on floor

    bool buttonWait;

    public bool isUpps;

    AudioSource audioSource;

	void Start ()
    {
        audioSource = GetComponent<AudioSource>();
	}


	void Update ()
    {
		// Only reacts while the player is inside the trigger.
		if (buttonWait && Input.GetButtonDown("Fire"))
        {
            if (audioSource != null)
            {
                audioSource.Play();
            }
            else
            {
                Debug.Log("There's no audioSource!"); //DEBUG
            }

            // isUpps records the side. The first press goes to the roof and hides the zombie, and
            // the next brings the player down and shows it again.
            if (!isUpps)
            {
                if (zombie != null)
                {
                    zombie.SetActive(false);
                }
                playerTransform.position = roofTransform.position;
                isUpps = true;
            }
            else
            {
                if (zombie != null)
                {
                    zombie.SetActive(true);
                }
                playerTransform.position = floorTransform.position;
                isUpps = false;
            }
            // One press moves the player once. The trigger has to be entered again before the next
            // move.
            buttonWait = false;
        }
	}

    
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            buttonWait = true;
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            buttonWait = false;
        }
    }
}
