/*
 * Plays a random footstep clip while Vertical or Horizontal is held and the object is inside a
 * trigger tagged Snow; Update starts footfall, which plays only when isSnow is set and holds
 * stepping for 0.4 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Footsteps_snow : MonoBehaviour
{
    public AudioClip[] FootSteps;
    private float StepTime;
    public AudioSource audioSource;
    private bool stepping;
    public bool isSnow;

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
        if (isSnow)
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

    public void OnTriggerEnter2D(Collider2D coll) 
    {
        if (coll.tag == "Snow")
             isSnow = true;
    }

    /// <summary>
    /// Leaving any Snow-tagged trigger clears the flag, and footfall then plays nothing until
    /// another Snow trigger is entered.
    /// </summary>
    public void OnTriggerExit2D(Collider2D coll) 
    {
        if (coll.tag == "Snow")
             isSnow = false;
    }
}
