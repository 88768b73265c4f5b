/*
 * While the Player stands in the trigger, pressing Fire calls player Damage with -3 and plays the
 * Fart animation on two animators for half a second; presses during that half second are ignored.
 */
using UnityEngine;

public class MedicalAssScript : MonoBehaviour {
    Animator animAss;
    public Animator animFart;
    public float tmr;
    public bool isInColl, isFart;
    playerZombieBehavior player;
    // Use this for initialization
    void Start () {
        animAss = GetComponent<Animator>();
        player = FindObjectOfType<playerZombieBehavior>();
    }
	
	// Update is called once per frame
	void Update () {
        // isFart blocks new presses until tmr passes, then both animators are reset.
        if (isFart)
        {
            if (tmr < Time.time)
            {
                animAss.SetBool("Fart", false);
                animFart.SetBool("Fart", false);
                isFart = false;
            }
        }
        else
        {
            if (isInColl && Input.GetButtonDown("Fire"))
            {
                player.Damage(-3);
                animAss.SetBool("Fart", true);
                animFart.SetBool("Fart", true);
                tmr =Time.time + 0.5f;
                isFart = true;
            }
        }
    }
    /// <summary>
    /// Enter and exit keep isInColl in step with whether the Player is inside.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag.Equals("Player"))
        {
            isInColl = true;
        }
    }
    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag.Equals("Player"))
        {
            isInColl = false;
        }
    }
}
