/*
 * Shows ending lines one per Fire press, using textsRus when the saved "Rus" flag is 1. After the
 * last line it starts the blackout and, 0.9 s later, may show the stage unlock and then the green
 * boost reward, each waiting for a Fire press, before loadScene sets the achievement and opens
 * Menu.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlyEndTextsScript : MonoBehaviour
{
    public GameObject text;
    Text textUI;
    public string[] texts;
    public string[] textsRus;
    int count;
    public Animator blackout;
    bool isEnd;
    bool isGetGreen;
    bool isGetLevel;
    float tmr;
    public GameObject greenBoostGet;
    public GameObject stageGet;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            texts = textsRus;
        }
        textUI = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Dismissing the stage panel leaves isEnd set, and MGSOpen is now 1, so the next frame
        // falls through to the green boost check.
        if (isGetLevel)
        {
            if (Input.GetButtonDown("Fire"))
            {
                isGetLevel = false;
                stageGet.SetActive(false);
            }
        }
        else
        {
            if (isGetGreen)
            {
                if (Input.GetButtonDown("Fire"))
                {
                    loadScene();
                }
                return;
            }
            // The 0.9 s wait lets the blackout animation play before any panel or scene change.
            if (isEnd && tmr < Time.time)
            {
                // Both flags are saved immediately, so each reward is granted only on its first
                // qualifying run.
                if (PlayerPrefs.GetInt("SumScore") >= 100000 && PlayerPrefs.GetInt("MGSOpen") != 1)
                {
                    PlayerPrefs.SetInt("MGSOpen", 1);
                    stageGet.SetActive(true);
                    isGetLevel = true;
                }
                else
                {
                    if (PlayerPrefs.GetInt("GreenBoost") == 0)
                    {
                        PlayerPrefs.SetInt("GreenBoost", 1);
                        greenBoostGet.SetActive(true);
                        isGetGreen = true;
                    }
                    else
                    {
                        loadScene();
                    }
                }
            }
        }
        // Stops advancing once isEnd is set; the last line stays visible under the blackout.
        if (Input.GetButtonDown("Fire") && !isEnd)
        {
            if (count < texts.Length)
            {
                // Post-increment: the first press shows texts[0] and leaves count at 1; the press
                // after texts[Length-1] triggers the end.
                textUI.text = texts[count++];
            }
            else
            {
                blackout.SetBool("Black", true);
                isEnd = true;
                tmr = Time.time + 0.9f;
            }
        }
    }
    void loadScene()
    {
        // The achievement is set and stored before the menu scene replaces this one.
        Steamworks.SteamUserStats.SetAchievement("ACH_FLY");
        Steamworks.SteamUserStats.StoreStats();
        SceneManager.LoadScene("Menu");
    }
}
