/*
 * A trap door that acts on a "Fire" press while the player stands in its trigger. The press shows
 * a dialog, plays the door's sound, hides its zombie, moves the player to the trap and enables
 * ZombieTeleportIfKillAll. The hidden zombie and this door's return point go to the trap script,
 * which reactivates the zombie when it sends the player back.
 */
using UnityEngine;

public class ZombieTeleportInTrap : MonoBehaviour {

    public Transform playerTransform;
    public Transform trapTransform;
    public GameObject zombie;

    bool buttonWait;

    public ZombieTeleportIfKillAll trapScript;

    public bool isJokeDoor;
    public GameObject standartDialog;
    public GameObject jokeDialog;

    public Transform teleportPoint;

    AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }


    void Update()
    {
        if (buttonWait && Input.GetButtonDown("Fire"))
        {
            // A joke door hides the standard dialog before showing its own. Any other door only
            // shows the standard dialog and leaves the joke dialog as it is.
            if (isJokeDoor)
            {
                standartDialog.SetActive(false);
                jokeDialog.SetActive(true);
            }
            else
            {
                standartDialog.SetActive(true);
            }

            if (audioSource != null)
            {
                audioSource.Play();
            }
            else
            {
                Debug.Log("There's no audioSource!"); //DEBUG
            }

            if (zombie != null)
            {
                zombie.SetActive(false);
            }
            playerTransform.position = trapTransform.position;
            // Enabling runs the trap's OnEnable at once, so the zombie group is spawned before the
            // return point and zombie are passed in.
            trapScript.enabled = true;
            trapScript.changeTeleportPoint(teleportPoint, zombie);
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
