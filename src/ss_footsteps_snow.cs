/*
 * Plays a random clip from FootSteps about every 0.4 seconds while the player holds a movement
 * button, has a nonzero maxSpeed and is not attacking. Sound only plays while this object is
 * inside a collider tagged "Snow". The coroutine sets stepping for the length of the wait, and
 * Update starts no new step while it is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ss_footsteps_snow : MonoBehaviour
{
    public AudioClip[] FootSteps;
    float StepTime;
    public AudioSource audioSource;
    private HeroBehaviorMGF player;
    public bool stepping;
    public bool isSnow;
    public bool isWalking;
    public float tmr;
    private playerAttackMGF attMGF;
    // Use this for initialization
    void Start()
    {
        player =  GameObject.FindWithTag("Player").GetComponent<HeroBehaviorMGF>();
        isWalking = false;
        tmr = 0;
        attMGF = GameObject.FindWithTag("Player").GetComponent<playerAttackMGF>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player.maxSpeed != 0 && !attMGF.attacking)
        {
            if (!stepping)
            {
                // Holding either axis button is enough to start a step.
                if (Input.GetButton("Vertical") || Input.GetButton("Horizontal"))
                {
                    StepTime = 0.4f;
                    StartCoroutine(footfall2());
                }
            }
        }

    }
    IEnumerator footfall2()
    {
        // Outside snow the coroutine ends at once without setting stepping, so Update starts
        // another call on the next frame and nothing plays.
        if (isSnow == true)
        {
            
            stepping = true;
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Length - 1.
            audioSource.PlayOneShot(FootSteps[Random.Range(0, FootSteps.Length)]);
            yield return new WaitForSeconds(StepTime);
            stepping = false;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Snow")
        {
            isSnow = true;

        }
    }
    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Snow")
        {
            isSnow = false;

        }
    }
}
