/*
 * At scene start, places the player at the sock point if Sock is 1, hiding the text box and
 * manager and removing this object; otherwise at the start point, and the first Player trigger
 * then enables the audio source and removes this object.
 */
using UnityEngine;

public class StartZombieThird : MonoBehaviour
{
    playerZombieBehavior player;
    public Transform sockTransform, startTransform;
    public AudioSource source;
    public GameObject textBox, textManager;
	
	void Start ()
    {
        player = FindObjectOfType<playerZombieBehavior>();
        if (PlayerPrefs.GetInt("Sock") == 1)
        {
            player.transform.position = sockTransform.position;
            textBox.SetActive(false);
            textManager.SetActive(false);
            Destroy(gameObject);
        }
        else
        {
            player.transform.position = startTransform.position;
        }                
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag =="Player")
        {
            source.enabled = true;
            Destroy(gameObject);
        }
    }
}
