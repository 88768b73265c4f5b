/*
 * Plays random footstep clips, at most one every 0.4 seconds, while a direction button is held
 * inside a Metall-tagged trigger; the trigger callbacks keep isMetall current, and footfall checks
 * it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Footsteps_metall : MonoBehaviour
{
    public AudioClip[] FootSteps;
    private float StepTime;
    public AudioSource audioSource;
    private bool stepping;
    public bool isMetall;

    public void Update()
    {
        if (!stepping)
            if (
                UnityEngine.Input.GetButton("Vertical") || UnityEngine.Input.GetButton("Horizontal")
            ) {
                StepTime = 0.4f;
                StartCoroutine_Auto(footfall());
            }
    }

    public IEnumerator footfall() 
    {
        if (isMetall)
        {
            // The flag is set before the first yield, and the code up to that yield runs during
            // the StartCoroutine_Auto call, so no second coroutine starts during the wait.
            stepping = true;
            audioSource.PlayOneShot(
                FootSteps[UnityEngine.Random.Range(
                    0,
                    FootSteps.Length)]);
            yield return new WaitForSeconds(StepTime);
            stepping = false;
        }
    }

    public void OnTriggerEnter2D(Collider2D coll) 
    {
        if (coll.tag == "Metall")
             isMetall = true;
    }

    public void OnTriggerExit2D(Collider2D coll) 
    {
        if (coll.tag == "Metall")
             isMetall = false;
    }
}
