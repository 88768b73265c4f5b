/*
 * Changes the camera music while TriggeredZoneMU.talking is set. Until anim_talking_mgf_1.liqJump
 * turns true, it keeps the source stopped with mg_on loaded. Then it starts the clip once and,
 * after 8 seconds, fades it out.
 */
using UnityEngine;

public class cam_music_under : MonoBehaviour
{

    public AudioClip peace;
    public AudioClip mg_on;
    private bool isNewSong;
    public AudioSource audioSource;
    public float tmrFade;
    public float tmr;

    // Use this for initialization
    void Start()
    {
        tmrFade = 0f;
        tmr = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (TriggeredZoneMU.talking && !anim_talking_mgf_1.liqJump)
        {
            audioSource.Stop();
            audioSource.clip = mg_on;
        }

        if (TriggeredZoneMU.talking && anim_talking_mgf_1.liqJump)
        {
            // isNewSong never resets, so Play happens once per instance.
            if (!isNewSong)
            {
                audioSource.Play();
                isNewSong = true;
            }
            tmr += Time.deltaTime;

            if(tmr > 8f) 
            {
                tmrFade += Time.deltaTime;

                // Each time more than 0.01 s has gathered, volume drops by 0.05, so 20 steps take
                // it from 1 to 0.
                if (tmrFade > 0.01f)
                {
                    tmrFade = 0f;
                    audioSource.volume -= 0.05f;
                }
            }            
        }   
    }
}
