/*
 * Lets the player start a climb with "Fire" while inside this trigger, unless
 * ActionAreaFaceNiga.talking is set. Starting a climb enables the LadderUp component and disables
 * the BoxCollider2D of the object named "Ladder". Leaving the trigger undoes both, clears climbing
 * and resets the climb timer. While climbing, the player's maxSpeed is set from tmrLadder every
 * frame.
 */
using UnityEngine;

public class ActionAreaLadder : MonoBehaviour {
    private SSBeh_new player;
    private BoxCollider2D block;
    private Animator anim;
    private Animator anim2;
    public static bool climbing;
    public float tmrLadder;
    public GameObject presstext;
    public bool playerEntred;
    private LadderUp ladderUp;

    void Start()
    {
        ladderUp = FindObjectOfType<LadderUp>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<SSBeh_new>();
        block = GameObject.Find("Ladder").GetComponent<BoxCollider2D>();
        anim = player.GetComponent<Animator>();
        anim2 = presstext.GetComponent<Animator>();
        climbing = false;
        tmrLadder = 0f;
        playerEntred = false;
        presstext.SetActive(false);
    }

    void Update()
    {
        if (climbing)
            {
            // For the first second of a climb the player is held at speed 0. Once tmrLadder passes
            // 1, the later assignment wins each frame, so the speed stays at 0.15.
            player.maxSpeed = 0f;
            tmrLadder += Time.deltaTime;
            if (tmrLadder > 1f)
            {
                player.maxSpeed = 0.15f;
            }
        }
        else if (playerEntred && !ActionAreaFaceNiga.talking)
        {
            if (Input.GetButtonDown("Fire"))
            {

                climbing = true;
                ladderUp.enabled = true;
                presstext.SetActive(false);
                block.enabled = false;
            }

            // Checked again because the press above may have just set climbing, and then the
            // prompt must not reappear in the same frame.
            if (!climbing)
            {
                presstext.SetActive(true);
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
            // Every value is reset, so the next entry starts a new climb with the timer at zero.
            playerEntred = false;
            climbing = false;
            ladderUp.enabled = false;
            block.enabled = true;
            tmrLadder = 0f;
            presstext.SetActive(false);
        }
    }
}
