/*
 * Plays a random footstep clip while the Vertical button is held, at most one every 0.48 seconds;
 * Update starts the footfall coroutine, and the stepping flag blocks new starts until its wait
 * ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Footsteps : MonoBehaviour
{
    public AudioClip[] FootSteps;
    private float StepTime;
    public AudioSource audioSource;
    private bool stepping;

    public void Update()
    {
        if (!stepping && UnityEngine.Input.GetButton("Vertical"))
        {
            StepTime = 0.48f;
            StartCoroutine_Auto(footfall());
        }
    }

    public IEnumerator footfall() 
    {
        stepping = true;
        audioSource.PlayOneShot(
            FootSteps[UnityEngine.Random.Range(
                0,
                FootSteps.Length)]);
        yield return new WaitForSeconds(StepTime);
        stepping = false;
    }
}
