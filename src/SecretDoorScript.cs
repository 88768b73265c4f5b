/*
 * Runs a door with three locks opened by keys stored in PlayerPrefs, shows short notifications,
 * and loads the SecretRoom scene once the door is open. Each Fire press while the player is in the
 * trigger either enters the open door, opens the next available lock in banana, sword, pig order,
 * or reports that no key is held. finishOpen and doorOpened set the flags that decide between
 * these; until isDoorOpened is set, Fire only works the locks. Notifications stay up for 1.5
 * seconds, timed by tmr.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SecretDoorScript : MonoBehaviour
{
    private bool isBananaOpen, isSwordOpen, isPigOpen, isOpenFinish;
    private bool isInColl, isDoorOpened;
    Animator anim;
    NotificationText notificationText;
    float tmr;
    public string doorOpen = "Press 'Fire' to enter";
    public string bananOpen;
    public string bananOpenRus;
    public string swordOpen;
    public string swordOpenRus;
    public string pigOpen;
    public string pigOpenRus;
    public string haventKey;
    public string haventKeyRus;
    public Text notifications;
    AudioSource audioSource;
    public GameObject loadscreen;
    // Use this for initialization
    void Start ()
    {              
        audioSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        notificationText = GetComponent<NotificationText>();

        // With Rus set to 1, the lock and no-key messages switch to their Russian fields and the
        // entry prompt is passed through the translator.
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            bananOpen = bananOpenRus;
            swordOpen = swordOpenRus;
            pigOpen = pigOpenRus;
            haventKey = haventKeyRus;
            doorOpen = LocakizationManagerUI.translate(doorOpen);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Once opening has finished but before the door counts as opened, the entry prompt canvas
        // stays hidden.
        if (!isDoorOpened && isOpenFinish)
        {
            notificationText.canvasText.SetActive(false);
        }
        if (isInColl)
        {
            if (isDoorOpened)
            {
                notificationText.canvasText.SetActive(true);
            }
            if (Input.GetButtonDown("Fire"))
            {
                if (isDoorOpened)
                {
                    notificationText.canvasText.SetActive(true);
                    loadscreen.SetActive(true);
                    // The achievement needs SecondLevelStartZombies not 1, DeadZombies plus
                    // LevelDeadZombies exactly 1, and NextZombieLevel 3; StoreStats then saves it.
                    if(PlayerPrefs.GetInt("SecondLevelStartZombies") != 1 && PlayerPrefs.GetInt("DeadZombies") + PlayerPrefs.GetInt("LevelDeadZombies") == 1 && PlayerPrefs.GetInt("NextZombieLevel") == 3)
                    {
                        Steamworks.SteamUserStats.SetAchievement("ACH_ZOMBIE_1");
                        Steamworks.SteamUserStats.StoreStats();
                    }   
                    // The level kill count is reset and SecretZombie marked before leaving for
                    // SecretRoom.
                    PlayerPrefs.SetInt("LevelDeadZombies", 0);            
                    PlayerPrefs.SetInt("SecretZombie", 1);
                    SceneManager.LoadScene("SecretRoom");
                }
                else
                {
                    // Only one lock opens per press; e.g. holding BananaKey and PigKey, the first
                    // press opens Banana and the second opens Pig.
                    if (PlayerPrefs.GetInt("BananaKey") == 1 && !isBananaOpen)
                    {
                        isBananaOpen = openLock("Banana", bananOpen);
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("SwordKey") == 1 && !isSwordOpen)
                        {
                            isSwordOpen = openLock("Sword", swordOpen);
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("PigKey") == 1 && !isPigOpen)
                            {
                                isPigOpen = openLock("Pig", pigOpen);
                            }
                            else
                            {
                                setNotification(haventKey);
                            }
                        }
                    }
                }                
            }
        }
        // The notification hides once the 1.5-second timer from setNotification expires; before
        // any message tmr is 0, so it hides at once.
        if (tmr < Time.time)
        {
            notifications.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the lock's animation, shows its message, and always returns true so the caller marks
    /// that lock open.
    /// </summary>
    bool openLock(string animationString, string notificationString)
    {
        anim.SetBool(animationString, true);
        setNotification(notificationString);
        return true;
    }
    void setNotification(string notificationString)
    {
        notifications.gameObject.SetActive(true);
        notifications.text = notificationString;
        tmr = Time.time + 1.5f;
    }
    private void finishOpen()
    {
        isOpenFinish = true;
        audioSource.Play();
    }
    /// <summary>
    /// Sets the entry prompt only on the first call, so repeat calls leave the text alone.
    /// </summary>
    private void doorOpened()
    {
        if (!isDoorOpened)
        {
            isDoorOpened = true;
            notificationText.text = doorOpen;
            notificationText.refreshTexts();
        }        
    }

    // What happens when the player reaches the door
    void OnTriggerEnter2D(Collider2D coll)
    {
        // Check if the thing that collided with the door is the player
        if (coll.tag == "Player")
        {
            isInColl = true;
        }
    }
    // What happens when the player leaves the door's radius
    void OnTriggerExit2D(Collider2D coll)
    {
        // Check if the thing that left the door is the player
        if (coll.tag == "Player")
        {
            notifications.gameObject.SetActive(false);
            isInColl = false;
        }
    }
}
