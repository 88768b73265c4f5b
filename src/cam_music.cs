/*
 * Plays the peace clip by default and switches to the alert clip while AlarmMGF.Alarm is set. It
 * returns to peace once the alarm clears, but only while the hero is alive. The coroutines
 * themselves set isPeace and isAlert, so each switch happens once. Every frame the source is also
 * paused for pauseMGF.paused or hero death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cam_music : MonoBehaviour
{
    public AudioClip peace;
    public AudioClip alert;
    public bool isPeace = true;
    public bool isAlert = false;
    public AudioSource audioSource;
   void Start()
    {
        audioSource.clip = peace;
        audioSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (isPeace == false&& AlarmMGF.Alarm == false && HeroBehaviorMGF.GGdied == false)
        {
            StopCoroutine(Alert());
            
            StartCoroutine(Peace());
        }

        if (isAlert == false && AlarmMGF.Alarm == true)
        {
            StopCoroutine(Peace());
            
            StartCoroutine(Alert());
        }
        if (pauseMGF.paused)
        {
            audioSource.Pause();
        }
        if (!pauseMGF.paused)
        {
            audioSource.UnPause();
        }
        // This check comes after the unpause, so a dead hero's music stays paused even when the
        // game is not paused.
        if (HeroBehaviorMGF.GGdied == true)
        {
            audioSource.Pause();
        }

    }

       

    


    IEnumerator Alert()
    {
        isAlert = true;
        isPeace = false;
        audioSource.Stop();
        audioSource.clip = alert;
        audioSource.Play();
        yield return new WaitForSeconds(141f);


    }
    IEnumerator Peace()
    {
        isPeace = true;
        isAlert = false;
        audioSource.Stop();
        audioSource.clip = peace;
        audioSource.Play();
        yield return new WaitForSeconds(117f);
    }
}
