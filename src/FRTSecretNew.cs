/*
 * Marks the current scene's secret as found in PlayerPrefs when the player presses "Fire" inside
 * this trigger. It then shows how many of the three secret keys are set, hides the text after 1.5
 * seconds and disables itself. Start picks the key from the scene name and writes it as 0, so each
 * load of the scene begins with its own secret unfound. The message is Russian when the "Rus" pref
 * is 1.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FRTSecretNew : MonoBehaviour {
    string keyName;
    bool isPlayerEntred;
    bool isUse;
    public GameObject textObj;
    float tmr;
    Text textUI;
    int countSecret;
	string secretNotification ;
    public bool isResetSecrets;

    void Start()
    {
        textUI = textObj.GetComponent<Text>();
        if(SceneManager.GetActiveScene().name == "MGF")
        {
            keyName = "secret1";
        }else if (SceneManager.GetActiveScene().name == "MGF_UNDER")
        {
            keyName = "secret2";
        }else if (SceneManager.GetActiveScene().name == "MGF_BOSS")
        {
            keyName = "secret3";
        }
        PlayerPrefs.SetInt(keyName, 0);
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            secretNotification = "/3 секретов найдено";
        }
        else
        {
            secretNotification = "/3 secrets reached";
        }
        // With isResetSecrets set, the keys of the other two scenes are cleared as well.
        if (isResetSecrets)
        {
            PlayerPrefs.SetInt("secret1", 0);
            PlayerPrefs.SetInt("secret2", 0);
            PlayerPrefs.SetInt("secret3", 0);
        }
    }

    void Update()
    {
        // After use only the hide timer runs, and the component turns itself off once Time.time
        // passes tmr.
        if (isUse == true)
        {
            if (tmr < Time.time)
            {
                textObj.SetActive(false);
                
                this.enabled = false;
            }
        }
        else if (isPlayerEntred && Input.GetButtonDown("Fire"))
        {
            PlayerPrefs.SetInt(keyName, 1);
            // Counts the keys that equal 1. For example, with secret1 set and this scene's secret2
            // just written, countSecret becomes 2 and the text reads 2 followed by the
            // notification.
            if (PlayerPrefs.GetInt("secret1") == 1) { countSecret++; }
            if (PlayerPrefs.GetInt("secret2") == 1) { countSecret++; }
            if (PlayerPrefs.GetInt("secret3") == 1) { countSecret++; }
            textUI.text = countSecret + secretNotification;
            textObj.SetActive(true);
            isUse = true;
            tmr = Time.time + 1.5f;
        }
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            isPlayerEntred = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            isPlayerEntred = false;
        }
    }
}
