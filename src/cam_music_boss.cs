/*
 * Chooses among the peace, alert and timer clips on one AudioSource, using static flags from other
 * scripts: boss death, the end of the second talk, the end of Timer_For_EXP and
 * liquid_after_boss.farted. Each coroutine sets the three is-flags to mark its own clip as
 * current. Update therefore starts a switch only when the wanted clip is not already playing.
 * Pausing for pauseMGF.paused and for hero death runs last each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cam_music_boss : MonoBehaviour
{
    public AudioClip peace;
    public AudioClip alert;
    public AudioClip timer;
    public bool isPeace = true;
    public bool isAlert = false;
    public bool isTimer= false;
    public bool aftTimer = false;
    public AudioSource audioSource;
   void Start()
    {
        audioSource.clip = peace;
        audioSource.Play();
        isAlert = false;
        isPeace = true;
        isTimer = false;
        // endOfTimer is static and nothing else in this script resets it. Without this line, a new
        // scene could begin with the alert already due.
        Timer_For_EXP.endOfTimer = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPeace == false && mg_ai.isDied == false && HeroBehaviorMGF.GGdied == false)
        {
            StopCoroutine(Alert());
            StopCoroutine(Timer());
            StartCoroutine(Peace());
        }

        // Alert is chosen in three cases: the boss has died while the second talk is still going,
        // the timer has ended, or the liquid fart happened before the timer ended.
        if (isAlert == false)
        {
            if (mg_ai.isDied == true && anim_talking_mgf_2.endOfTalk2==false)
            {
                StopCoroutine(Peace());
                StopCoroutine(Timer());

                StartCoroutine(Alert());
            }
            if (Timer_For_EXP.endOfTimer == true)
            {
                StopCoroutine(Peace());
                StopCoroutine(Timer());

                StartCoroutine(Alert());
            }
            if (liquid_after_boss.farted == true && Timer_For_EXP.endOfTimer==false)
            {
                StopCoroutine(Peace());
                StopCoroutine(Timer());

                StartCoroutine(Alert());
            }
        }
        // The countdown music plays only after the boss dies and the second talk ends, while the
        // hero lives, the timer has not ended and the liquid fart has not stopped it.
        if (isTimer == false && mg_ai.isDied == true && HeroBehaviorMGF.GGdied == false && anim_talking_mgf_2.endOfTalk2 == true&&Timer_For_EXP.endOfTimer==false&&liquid_after_boss.farted==false)
        {
            StopCoroutine(Alert());
            StopCoroutine(Peace());
            
            // For example, the boss dies mid-talk, so Alert plays. Once endOfTalk2 turns true,
            // this branch switches to Timer, and Alert's first condition no longer holds on later
            // frames.
            StartCoroutine(Timer());
        }
        if (pauseMGF.paused)
        {
            audioSource.Pause();
        }
        if (!pauseMGF.paused)
        {
            audioSource.UnPause();
        }
        if (HeroBehaviorMGF.GGdied == true)
        {
            audioSource.Pause();
        }
    }
    IEnumerator Alert()
    {
        isAlert = true;
        isTimer = false;
        isPeace = false;
        audioSource.Stop();
        audioSource.clip = alert;
        audioSource.Play();
        yield return new WaitForSeconds(141f);
    }
    IEnumerator Peace()
    {
        isPeace = true;
        isTimer = false;
        isAlert = false;
        audioSource.Stop();
        audioSource.clip = peace;
        audioSource.Play();
        yield return new WaitForSeconds(117f);
    }
    IEnumerator Timer()
    {
        isPeace = false;
        isAlert = false;
        isTimer = true;
        audioSource.Stop();
        audioSource.clip = timer;
        audioSource.Play();
        yield return new WaitForSeconds(117f);
    }
}
