/*
 * Sets the static climbing flag from EventTrigger.isTalk every frame: false while a talk is on and
 * true otherwise. The trigger callbacks also write the flag, but the next Update sets it again
 * from isTalk.
 */
using UnityEngine;

public class ActionAreaLadder2 : MonoBehaviour {
    private SSBeh_new player;
    private Animator anim;
    public static bool climbing;
    // Use this for initialization
    void Start()
    {
     
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<SSBeh_new>();
        anim = player.GetComponent<Animator>();
        climbing = false;
    }

    // Update is called once per frame
    void Update()
    {
        
        // Both tests read the same flag, so exactly one of them assigns climbing in each frame.
        if (EventTrigger.isTalk == true)
        {
            climbing = false;
        }

        if (EventTrigger.isTalk == false)
        {
            climbing = true;
        }

        if (climbing == true && !anim_talking_mantis.TalkOver)
        {
            
             

        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            climbing = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            climbing = false;
        }
    }
}
