/*
 * Runs a kill-all trap room. Each enabling spawns one randomly chosen zombie group under parent
 * and shows killAllText for 1.5 s. After that the zombieBehavior children are counted again once a
 * second. When a check finds none left, the script shows youGoingBackText, and a second later it
 * moves the player to teleportPoint, disables itself and reactivates the leftZombies object if one
 * was handed over. ZombieTeleportInTrap enables it and supplies both values through
 * changeTeleportPoint.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombieTeleportIfKillAll : MonoBehaviour {

    private ZombieTeleportIfKillAll script;
    public Transform player;
    public Transform teleportPoint;
    public GameObject[] zombies;
    private GameObject myZombies;
    public Transform parent;
    private zombieBehavior[] listOfZombies;
    public GameObject notificationText;
    private GameObject leftZombies;
    public string killAllText;
    public string killAllTextRus;
    public string youGoingBackText;
    public string youGoingBackTextRus;
    bool isZombieKilled;

    Text text;

    float tmr; //0

	void Awake ()
    {
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            killAllText = killAllTextRus;
            youGoingBackText = youGoingBackTextRus;
        }
    }

    void Start()
    {
        script = GetComponent<ZombieTeleportIfKillAll>();
    }

    /// <summary>
    /// OnEnable runs on every enabling, including the first one if the component starts enabled, so
    /// each trap entry spawns a fresh group.
    /// </summary>
    private void OnEnable()
    {
        isZombieKilled = false;
        //Instantiate random zombies from our list
        myZombies = Instantiate(zombies[Random.Range(0, zombies.Length)], parent.position, Quaternion.identity, parent);
        listOfZombies = myZombies.GetComponentsInChildren<zombieBehavior>();
        notificationText.SetActive(true);
        text = notificationText.GetComponent<Text>();
        text.text = killAllText;
        tmr = Time.time + 1.5f; 
    }

    // Update is called once per frame
    void Update ()
    {
        if (tmr < Time.time && !isZombieKilled)
        {
            notificationText.SetActive(false);
            // The zero test reads the list gathered at the previous check. The win is therefore
            // noticed up to a second after the last kill, and the return comes one more second
            // later.
            if (listOfZombies.Length == 0) //If Zombies === 0 so player completed this level. Another teleport going script
            {
                isZombieKilled = true;
                notificationText.SetActive(true);
                text.text = youGoingBackText;
                tmr = Time.time + 1f;
            }
            //update array of zombies
            listOfZombies = myZombies.GetComponentsInChildren<zombieBehavior>();
            tmr = Time.time + 1f;
        }
        else if (isZombieKilled && tmr < Time.time)
        {
            notificationText.SetActive(false);
            player.transform.position = teleportPoint.position; //teleport the player
            // script is this same component, fetched in Start. Disabling it stops Update until the
            // next trap door enables it again.
            script.enabled = false;
            if (leftZombies != null)
            {
                leftZombies.SetActive(true);
            }
        }
	}

    /// <summary>
    /// Called by the trap door right after enabling. Both values are only read once the group is
    /// cleared.
    /// </summary>
    public void changeTeleportPoint(Transform point, GameObject leftZombies)
    {
        teleportPoint = point;
        this.leftZombies = leftZombies;
    }
}
