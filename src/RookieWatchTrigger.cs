/*
 * While the player stays in this trigger, sets the static watched flag and sets AlarmMGF.timeAlarm
 * to 99.99 if any NPC-tagged RookieBehavior is on the same screen as the player with RayZapaleno2
 * set. After the player has been watched and is outside the trigger for more than 5 seconds,
 * StayOff is raised. Entering the trigger again clears StayOff. Ubeg copies StayOff each frame.
 */
using UnityEngine;

public class RookieWatchTrigger : MonoBehaviour {
    public static bool watched;
    private playerAttackMGF playerAtt;
    public static bool StayOff;
    public RookieBehavior rookie;
    public RookieBehavior[] rookie2;
    public float tmrStayOff;
    public bool ExitCheck;
    public bool StayCheck;
    public bool Ubeg;

    void Start()
    {
        playerAtt = GameObject.FindGameObjectWithTag("Player").GetComponent<playerAttackMGF>();
        // The array holds one entry for each NPC-tagged object that exists when Start runs.
        GameObject[] rs = GameObject.FindGameObjectsWithTag("NPC");
        rookie2 = new RookieBehavior[rs.Length];
        for (int i = 0; i < rs.Length; i++)
        {
            rookie2[i] = rs[i].GetComponent<RookieBehavior>();

        }
        tmrStayOff = 0;
        ExitCheck = false;
        StayCheck = false;
        watched = false;
    }

    void Update()
    {
        if (StayOff)
        {
            Ubeg = true;
        }

        if (!StayOff)
        {
            Ubeg = false;
        }

        // StayCheck is false while the player is outside. ExitCheck stops the count once StayOff
        // has been raised, until the next entry clears it.
        if (!StayCheck && watched && !ExitCheck)
        {
            tmrStayOff += Time.deltaTime;
            if (tmrStayOff > 5f)
            {
                
               StayOff  = true ;
                tmrStayOff = 0f;
                ExitCheck = true;
            }

        }
    }
    void OnTriggerStay2D(Collider2D col)
    {

        // The Player tag test sits inside the loop, so it is repeated for each rookie.
        for (int i = 0; i<rookie2.Length;i++) {
        if (col.tag == "Player" && rookie2[i].rookieScreenNow == HeroBehaviorMGF.ggScreenNow && rookie2[i].RayZapaleno2)
        {
            watched = true;
            AlarmMGF.timeAlarm = 99.99f;
        }
        }
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            StayOff = false;
            tmrStayOff = 0f;
            StayCheck = true;
            ExitCheck = false;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            StayCheck = false;
        }
    }
}
