/*
 * Shows the presstext prompt while the player is inside this trigger. On the "Fire" button it
 * hides the prompt and sets the static talking flag, which ActionAreaLadder reads. Within this
 * class only Start clears the flag, so leaving the trigger does not reset it.
 */
using UnityEngine;

public class ActionAreaFaceNiga : MonoBehaviour {
    private Animator anim;
    public GameObject presstext;
    public bool playerEntred;
    public static bool talking;

    void Start()
    {
        presstext.SetActive(false);
        talking = false;
        anim = presstext.GetComponent<Animator>();
        playerEntred = false;
    }

    void Update()
    {
        if (playerEntred)
        {


            // Once talking is set, the prompt is no longer shown again each frame.
            if (!talking)
            {
                presstext.SetActive(true);
            }
            if (Input.GetButtonDown("Fire"))
            {
                presstext.SetActive(false);
                talking = true;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            playerEntred = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            playerEntred = false;
            presstext.SetActive(false);
        }
    }
}
