/*
 * Lets the player start a dance with "Fire" inside this trigger. This only works once
 * mgf_secret_colonel_talk_1.endTalk is true and while the "SecretZombie" pref is not 1. The press
 * sets the "on" bool on the blur object's Animator. Two seconds later the scene "MGF_SECRET_END"
 * is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MGF_dancearea : MonoBehaviour {
    private Animator anim;
    public GameObject presstext;
    public GameObject blur;
    public bool playerEntred;
    public static bool talking;
    public bool dance;
    public float tmr;

    void Start()
    {
        talking = false;
        anim = blur.GetComponent<Animator>();
        playerEntred = false;
        presstext.SetActive(false);
        tmr = 0;
        dance = false;
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("SecretZombie") != 1 && mgf_secret_colonel_talk_1.endTalk)
        {
            // tmr only counts after the press sets dance, and LoadScene is called in each frame
            // after tmr passes 2.
            if (dance == true)
            {
                tmr += Time.deltaTime;
                if(tmr > 2)
                {
                    SceneManager.LoadScene("MGF_SECRET_END");
                }
            }

            if (playerEntred)
            {
                // The press sets talking, so from then on the prompt is not shown again.
                if (!talking)
                {
                    presstext.SetActive(true);
                }
                if (Input.GetButtonDown("Fire"))
                {
                    presstext.SetActive(false);
                    anim.SetBool("on", true);
                    dance = true;
                    talking = true;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            playerEntred = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            playerEntred = false;
            presstext.SetActive(false);
        }
    }
}
