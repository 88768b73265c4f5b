/*
 * When the player enters this trigger, the mantis and mantisHp objects are shown and tmr counts
 * up. After more than 4 seconds it sets MantisTalk and stops counting. Every frame it also sets
 * the player's maxSpeed from the static isTalk flag: 0 during a talk and 0.15 otherwise.
 */
using UnityEngine;

public class EventTrigger : MonoBehaviour {
    public static bool SkunkMeetMantis;
    public static bool MantisTalk; 
    private SSBeh_new player;
    public float tmr;
    public GameObject mantis;
    public GameObject mantisHp;
    public static bool isTalk;


	void Start () {
        SkunkMeetMantis = false;
        MantisTalk = false;
        mantis.SetActive(false);
        mantisHp.SetActive(false);
        tmr = 0f;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<SSBeh_new>();
        isTalk = false;
    }


	void Update () {
		if (SkunkMeetMantis)
        {
            mantis.SetActive(true);
            mantisHp.SetActive(true);
            tmr += Time.deltaTime ;
        }
        
        // tmr is reset together with SkunkMeetMantis, so MantisTalk is set once for each entry.
        if (tmr > 4)
        {
            MantisTalk = true;
            tmr = 0;
            SkunkMeetMantis = false;
        }

        if (isTalk == true)
        {
            player.maxSpeed = 0f;
        }

        if (isTalk == false)
        {
            player.maxSpeed = 0.15f;
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            SkunkMeetMantis = true;
        }
    }
}
