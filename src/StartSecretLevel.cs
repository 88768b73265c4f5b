/*
 * Sets up the secret level once in Awake, so the camera target is set before any Start runs. With
 * the SecretZombie flag set it builds the zombie setup, consumes the flag and the three key prefs
 * and grants an achievement. Otherwise it clears secret1 to secret3 and builds the colonel setup.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class StartSecretLevel : MonoBehaviour
{
    public GameObject zombiePlayer;
    public GameObject mgsPlayer;
    public GameObject zombieSock;
    public GameObject mgsSock;
    public GameObject zombieDoorOpen;
    public GameObject zombieDoorClosed;
    public GameObject orangeWomen;
    public GameObject colonel;

    zombieMainCam cam;
    void Awake()
    {
        cam = FindObjectOfType<zombieMainCam>();
        if (PlayerPrefs.GetInt("SecretZombie") == 1)
        {
            cam.person = zombiePlayer;
            // With the flag deleted, the next load takes the other branch unless the flag is set
            // again.
            PlayerPrefs.DeleteKey("SecretZombie");
            PlayerPrefs.DeleteKey("PigKey");
            PlayerPrefs.DeleteKey("BananaKey");
            PlayerPrefs.DeleteKey("SwordKey");
            zombiePlayer.SetActive(true);
            orangeWomen.SetActive(true);
            zombieSock.SetActive(true);
            zombieDoorOpen.SetActive(true);
            colonel.SetActive(false);
            SteamUserStats.SetAchievement("ACH_SECRET_ZOMBIE");
            SteamUserStats.StoreStats();
        }
        else
        {
            PlayerPrefs.DeleteKey("secret1");
            PlayerPrefs.DeleteKey("secret2");
            PlayerPrefs.DeleteKey("secret3");
            zombieDoorClosed.SetActive(true);
            orangeWomen.SetActive(false);
            colonel.SetActive(true);
            cam.person = mgsPlayer;
            mgsPlayer.SetActive(true);
            // The sock is placed only until the Sock pref reads 1.
            if (PlayerPrefs.GetInt("Sock") != 1)
            {
                mgsSock.SetActive(true);
            }
        }
    }
}
