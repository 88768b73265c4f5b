/*
 * Plays success and fail clips through the AudioSource on this object, which LabirintSpawn reaches
 * with GetComponentInParent. Setting isPlay plays the success clip once on the next frame and
 * clears the flag.
 */
using UnityEngine;

public class Zombie2SuccessSound : MonoBehaviour {

    private AudioSource audioSource;
    public AudioClip successSound;
    public AudioClip failSound;

    public bool isPlay;

    private void Update()
    {
        if (isPlay)
        {
            playSuccessSound();
            isPlay = false;
        }
    }

    // Use this for initialization
    void Start ()
    {
        audioSource = GetComponent<AudioSource>();
	}
	
	public void playSuccessSound()
    {
        Debug.Log("SuccessSound play");
        audioSource.PlayOneShot(successSound);
    }

    public void playFailSound()
    {
        Debug.Log("FailSound play");
        audioSource.PlayOneShot(failSound, 1.5f);
    }
}
