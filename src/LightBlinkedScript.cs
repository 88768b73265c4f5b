/*
 * Toggles the Animator's Move flag: off for a random 10 to 29 whole seconds, then on for two
 * seconds, repeating.
 */
using UnityEngine;

public class LightBlinkedScript : MonoBehaviour
{
    Animator anim;
    float tmr;
    bool isPlayed;

	void Start ()
    {
        anim = GetComponent<Animator>();
        // Integer Random.Range excludes 30, so the wait is 10 to 29 seconds.
        tmr = Random.Range(10,30) + Time.time;
	}
	
	void Update ()
    {
        if (!isPlayed)
        {
            if (Time.time > tmr)
            {
                isPlayed = true;
                anim.SetBool("Move", true);
                tmr = 2 + Time.time;
            }
        }
        else
        {
            if (Time.time > tmr)
            {
                tmr = Random.Range(10, 30) + Time.time;
                isPlayed = false;
                anim.SetBool("Move", false);
            }
        }
	}
}
