/*
 * Plays clip once on the given AudioSource at volumeScale per playClip call. Overlapping calls
 * layer rather than cut each other off.
 */
using UnityEngine;

public class zombiePlaySound : MonoBehaviour {

    public AudioSource audioSource;
    public AudioClip clip;
    public float volumeScale = 1.0f;

    public void playClip()
    {
        audioSource.PlayOneShot(clip, volumeScale);
    }
}
