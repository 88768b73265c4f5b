/*
 * At start, hides the object in niga when "secret1", "secret2" and "secret3" all equal 1, and
 * shows it otherwise. An unset key reads as 0 and so counts as not found.
 */
using UnityEngine;

public class secMan_trigger : MonoBehaviour {
    public bool all;
    public GameObject niga;
	// Use this for initialization
	void Start () {
        if(PlayerPrefs.GetInt("secret1").Equals(1))
        {
            if (PlayerPrefs.GetInt("secret2").Equals(1))
            {
                if (PlayerPrefs.GetInt("secret3").Equals(1))
                {
                    all = true;
                }
                else
                {
                    all = false;
                }
            }
            else
            {
                all = false;
            }
        }
        else
        {
            all = false;
        }

        if (all == true)
        {
            niga.SetActive(false);
        }
        else
        {
            niga.SetActive(true);
        }
    }
}
