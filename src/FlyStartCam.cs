/*
 * Shakes the camera and plays the earthquake and launch sounds while HeroStartFly.curHealth stays
 * above zero, and stops both sounds once it does not. isShake lets only one shake run at a time.
 * isAudioLaunch makes Play and Stop happen once per change rather than every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyStartCam : MonoBehaviour
{
    private bool isShake;
    private bool isAudioLaunch;
    public AudioSource earthquakeAudio;
    public AudioSource launchAudio;
    // Update is called once per frame
    void Update()
    {
        if (HeroStartFly.curHealth > 0)
        {
            if (isShake == false)
            {
                StartCoroutine(CameraTryas());
            }
            if (isAudioLaunch == false)
            {
                earthquakeAudio.Play();
                launchAudio.Play();
                isAudioLaunch = true;
            }
        }
        else
        {
            if (isAudioLaunch == true)
            {
                earthquakeAudio.Stop();
                launchAudio.Stop();
                isAudioLaunch = false;
            }
        }
    }

    IEnumerator CameraTryas()
    {
        // isShake is set before the first yield, so it is already true when StartCoroutine returns
        // and the same Update cannot start a second shake.
        isShake = true;
        Vector3 cameraPos = transform.position;

        for (float i = 0.05f; i >= 0.01f; i -= 0.01f)
        {
            cameraPos.y += i;
            transform.position = cameraPos;
            yield return new WaitForSeconds(0.01f);
            cameraPos.x -= i;
            transform.position = cameraPos;
            yield return new WaitForSeconds(0.01f);
            cameraPos.y -= i;
            transform.position = cameraPos;
            yield return new WaitForSeconds(0.01f);
            cameraPos.x += i;
            transform.position = cameraPos;
            yield return new WaitForSeconds(0.01f);
        }

        yield return new WaitForSeconds(0.01f);
        isShake = false;
    }
}
