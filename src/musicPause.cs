using UnityEngine;

/// <summary>
/// Follows the static pause flag every frame, so the source resumes as soon as pausing ends.
/// </summary>
public class musicPause : MonoBehaviour
{

    public AudioSource src;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (pauseMGF.paused)
        {
            src.Pause();
        }
        if (pauseMGF.paused == false)
        {
            src.UnPause();
        }
    }
}
