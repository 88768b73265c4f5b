/*
 * Runs a looping talk for an object the player walks into. Entering its 2D trigger as "Player"
 * sets a Steam achievement, opens the text box and shows a line. Each "Fire" press while inside
 * shows the next line. textBoxActive flips one flag on both enter and exit, and that flag drives
 * the "Talk" animator bool and the box's visibility.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class DeadEndScript : MonoBehaviour {

    Animator anim;
    public GameObject textBox;
    Text text;
    public string[] texts;
    public string[] textsRus;
    public string secretText;
    public string secretTextRus;

    int count;
    int secretCount;
    bool isInColl;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>(); 
        text = textBox.GetComponentInChildren<Text>();
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            secretText = secretTextRus;
            texts = textsRus;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (isInColl && Input.GetButtonDown("Fire"))
        {
            nextText();
        }
	}

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            SteamUserStats.SetAchievement("ACH_DEADEND");
            SteamUserStats.StoreStats();
            textBoxActive();
            nextText();
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            textBoxActive();
        }
    }

    void nextText()
    {
        // After the whole array has been cycled four times (secretCount reaches 4), the next press
        // shows secretText once and zeroes the counter. count is already 0 by then, so the normal
        // cycle restarts.
        if (secretCount > 3)
        {
            text.text = secretText;
            secretCount = 0;
            return;
        }

        // count and secretCount are not reset on exit, so a later visit continues where the last
        // one stopped.
        text.text = texts[count++];

        if (count >= texts.Length)
        {
            count = 0;
            secretCount++;
        }
    }

    void textBoxActive()
    {
        // Toggling instead of setting means enter and exit must alternate for the box to match
        // whether the player is inside.
        isInColl = !isInColl;
        anim.SetBool("Talk", isInColl);
        textBox.SetActive(isInColl);
    }

}
