using UnityEngine;

public class ZombieOpenSecretOn2Level : MonoBehaviour {

    //this script does: show new labirint when player do the algorythm 

    public GameObject armOn; //new texture of arm
    public GameObject armOff; //old texture of arm
    private GameObject lukeClosed;
    private GameObject lukeOpened;
    private GameObject canvasText; //when algorythm was finished "notification" text  is going to be shown
    AudioSource source;
    public AudioClip clip; //when algorythm was finished "notification" text  sound is going to be played

    private ZombieDictionaryZnaks dictionary;
    bool hasEnter;

	// Use this for initialization
	void Start ()
    {
        // Takes the AudioSource from this object or its parents.
        source = GetComponentInParent<AudioSource>(); //object wtih script ZombiePlaysSound have AudioSource
        canvasText = GameObject.FindGameObjectWithTag("ZombieNotification").gameObject;
        // Both hatch objects come from ZombieDictionaryZnaks on the GameController-tagged object.
        dictionary = GameObject.FindGameObjectWithTag("GameController").GetComponent<ZombieDictionaryZnaks>();
        lukeClosed = dictionary.lukeClosed;
        lukeOpened = dictionary.lukeOpened;
    }

    private void Update()
    {
        // Each Fire press inside the trigger repeats the switch, and only the sound is noticeable
        // after the first.
        if (hasEnter && Input.GetButtonDown("Fire"))
        {
            source.Play();
            armOn.SetActive(true);
            armOff.SetActive(false);
            lukeOpened.SetActive(true);
            lukeClosed.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            hasEnter = true;
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            hasEnter = false;
        }
    }
}
