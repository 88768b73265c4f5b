/*
 * Times a secret ending scene. Start grants a Steam achievement and stores stats, and the static
 * letstalk is raised after 1 second. letstalk2 follows 20 seconds after letsDance is set. Once
 * anim_talking_secret_ending_2.end is true, the end object appears at 10 seconds and the Menu
 * scene loads after 75.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class secretTimer : MonoBehaviour {

    public float tmr;
    public float tmr2;
    public float tmr3;
    public static bool letstalk;
    public static bool letsDance;
    public static bool letstalk2;

    public GameObject end;

	// Use this for initialization
	void Start () {

        tmr = 0;
        tmr2 = 0;
        tmr3 = 0;
        letsDance = false;
        end.SetActive(false);

        SteamUserStats.SetAchievement("ACH_SECRET_MSF");
        SteamUserStats.StoreStats();
    }
	
	// Update is called once per frame
	void Update () {
		// This check runs before tmr3 advances, so Menu loads on the frame after 75 is passed.
		if (tmr3 > 75)
        {
            SceneManager.LoadScene("Menu");
        }
        if(anim_talking_secret_ending_2.end == true)
        {
            tmr3 += Time.deltaTime;
            if (tmr3 > 10)
            {
                end.SetActive(true);
            }
        }
        tmr += Time.deltaTime;

        if (tmr > 1)
        {
            letstalk = true;
        }
        if (letsDance)
        {
            tmr2 += Time.deltaTime;
            if (tmr2 > 20)
            {
                letstalk2 = true;
            }
        }
    }
}
