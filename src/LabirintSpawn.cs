using UnityEngine;

/// <summary>
/// One door of a maze. Entering it checks whether it is next in order, fades out and teleports the
/// player. After a wrong door or the last right one, it replaces the whole maze.
/// </summary>
public class LabirintSpawn : MonoBehaviour {

    public LabirintScript oldLab;
    public GameObject newLab;
    public GameObject failLab;

    private ZombieDictionaryZnaks dictionary;

    private Transform player;
    public Transform spot; //location of new labirint
    public Transform playerSpot;//location where player teleport
    private Animator animBlackOut;
    private Animator animLightOut;
    /// <summary>
    /// Static, so all doors of all mazes share it. It counts correct doors entered in the current
    /// maze and goes back to 0 when the doors start and in changeLab.
    /// </summary>
    private static int count = 0; //variable to check how much times player enter in labirint

    private float time;

    private bool changingLab;

    private bool needTeleport;

    private GameObject questTextObject;

    public int numOrder; //if we have 3 prefabs in labirint, than this spot should be second in order for succesful. Otherwise make new not valuable labirint
    private Zombie2SuccessSound sound;

    void Start ()
    {
        count = 0;
        sound = GetComponentInParent<Zombie2SuccessSound>();
        dictionary = FindObjectOfType<ZombieDictionaryZnaks>();
        questTextObject = dictionary.questText.gameObject;
        animBlackOut = GameObject.FindWithTag("ZombieBlackout").GetComponent<Animator>();
        animLightOut = GameObject.FindWithTag("ZombieLightout").GetComponent<Animator>();
        player = FindObjectOfType<playerZombieBehavior>().GetComponent<Transform>();
    }

	// Update is called once per frame
	void Update ()
    {
        // The teleport happens 1.1 s after entry, while the fade started on entry is playing, and
        // then the fades are turned off.
        if (needTeleport && Time.time >= (time + 1.1))
        {
            player.position = playerSpot.position;
            animBlackOut.SetBool("Move", false);
            animLightOut.SetBool("Move", false);
            needTeleport = false;
        }

        // The maze is swapped 0.4 s after the teleport. Reaching numberOfZnak means every symbol
        // was entered in order.
        if (changingLab && Time.time >= (time + 1.5))
        {
            if (count >= oldLab.numberOfZnak)
            {
                Debug.Log("Create new from " + this + " count=" + count);
                changeLab(newLab);
            }
            else
            {
                Debug.Log("Create fail from " + this + " count=" + count);
                changeLab(failLab);
            }
        }

    }


    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            time = Time.time;
            // For three symbols, the doors with numOrder 0, 1 and 2 must be entered in that order.
            // The third one starts the swap to newLab.
            if (count == numOrder) //if right
            {
                animLightOut.SetBool("Move", true);
                sound.playSuccessSound();
                count++;
                if (count == oldLab.numberOfZnak)
                {
                    changingLab = true;
                }
            }
            else //if wrong way
            {
                animBlackOut.SetBool("Move", true);
                sound.playFailSound();
                changingLab = true;
            }
            
            // The player is sent back to playerSpot after every door, right or wrong.
            needTeleport = true;
        }
    }

    void changeLab(GameObject newLab)
    {
        dictionary.setNotificationActive();
        Destroy(oldLab.gameObject);
        questTextObject.SetActive(false);
        // spot is the old maze's transform, so the next maze spawns where the old one stood.
        Instantiate(newLab, spot.position, Quaternion.identity);
        changingLab = false;
        count = 0; //this needs to rewrite every labirint
    }
}
