/*
 * Shows a looping series of messages in a text box while the player stands in this trigger:
 * entering opens the box with the next line, and Fire moves on. count is kept when the player
 * leaves, so talk picks up where it stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecretTalks : MonoBehaviour
{
    public GameObject textBox;
    Text text;

    public string[] textMassive;
    public string[] textMassiveRus;
    int count;
    bool isInColl;

    void Start()
    {
        text = textBox.GetComponentInChildren<Text>();
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            textMassive = textMassiveRus;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(isInColl && Input.GetButtonDown("Fire"))
        {
            nextMessage();
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.tag == "Player")
        {
            isInColl = true;
            textBox.SetActive(true);
            nextMessage();
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            isInColl = false;
            textBox.SetActive(false);
        }
    }

    void nextMessage()
    {
        // Needs at least one message; after the last one count wraps to 0.
        text.text = textMassive[count++];
        if(count >= textMassive.Length)
        {
            count = 0;
        }
    }
}
