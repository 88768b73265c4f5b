/*
 * Records up to three secrets in PlayerPrefs, one for each scene: MGF, MGF_UNDER and MGF_BOSS.
 * Pressing "Fire" inside this trigger while that scene's key is 0 adds one to "SecretScores", sets
 * the matching On flag and shows the count. Update reloads the prefs and catches the press, and
 * FixedUpdate does all the writes. Each set On flag writes its key as 1 on every physics step.
 * Nulled clears all three keys and sets the score to 1.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class frt_secret : MonoBehaviour {
    public int secret1;
    public int secret2;
    public int secret3;
    public int secScores;
    public bool On;
    public bool On2;
    public bool On3;
    public bool Nulled;
    public bool playerEntred;
    bool firePressed;
    public GameObject textObj;
    public Text text;
    public float tmr;
	private string secretNotification;

    void Start()
    {
        On = false;
        playerEntred = false;
        Nulled = false;
        tmr = 0f;
        textObj.SetActive(false);
		if (PlayerPrefs.GetInt("Rus") == 1)
		{
			secretNotification = "/3 секретов найдено";
		}
		else
		{
			secretNotification = "/3 secrets reached";
		}
	}

    void Update()
    {
        // Read again every frame, so a key written in FixedUpdate appears here on the next Update.
        secret1 = PlayerPrefs.GetInt("secret1");
        secret2 = PlayerPrefs.GetInt("secret2");
        secret3 = PlayerPrefs.GetInt("secret3");
        secScores = PlayerPrefs.GetInt("SecretScores");
        // A press is kept for the next physics step, which need not run in this frame.
        if (Input.GetButtonDown("Fire")) firePressed = true;
    }

    void FixedUpdate()
    {
        if (On)
        {
            PlayerPrefs.SetInt("secret1", 1);
        }

        if (On2)
        {
            PlayerPrefs.SetInt("secret2", 1);
        }

        if (On3)
        {
            PlayerPrefs.SetInt("secret3", 1);
        }

        // This runs after the On writes, so while Nulled is set it overrides them in the same step
        // and clears the flags for later steps.
        if (Nulled)
        {
            On = false;
            On2 = false;
            On3 = false;
            PlayerPrefs.SetInt("secret1", 0);
            PlayerPrefs.SetInt("secret2", 0);
            PlayerPrefs.SetInt("secret3", 0);
            PlayerPrefs.SetInt("SecretScores", 1);
        }
        if (SceneManager.GetActiveScene().name == "MGF")
        {
            // A secret already found, here or on an earlier visit, adds no score again.
            if (playerEntred && firePressed && !On && secret1 == 0)
            {
                // The text uses the score read before this increment. With SecretScores at 1, as
                // Nulled leaves it, the pref becomes 2 and the text shows 1 followed by the
                // notification.
                PlayerPrefs.SetInt("SecretScores", secScores + 1);
                textObj.SetActive(true);
                On = true;

                textObj.SetActive(true);
                // tmr starts here, and the On block below adds another step's time in the same
                // call.
                tmr += Time.deltaTime;
                text.text = secScores + secretNotification;
                
            }
            if (On)
            {
                tmr += Time.deltaTime;
                // tmr counts fixed steps, so with a 0.02 s step the text hides after about 200
                // steps.
                if (tmr > 4f)
                {
                    textObj.SetActive(false);
                   
                }
            }
        }



        if (SceneManager.GetActiveScene().name == "MGF_UNDER")
        {

            // Same rules as the MGF block, using On2 and secret2.
            if (playerEntred && firePressed && !On2 && secret2 == 0)
            {
                PlayerPrefs.SetInt("SecretScores", secScores + 1);
                textObj.SetActive(true);
                On2 = true;
                tmr += Time.deltaTime;
                text.text = secScores + secretNotification;
            }

            if (On2)
            {
                tmr += Time.deltaTime;
                if (tmr > 4f)
                {
                    textObj.SetActive(false);

                }
            }
        }


        if (SceneManager.GetActiveScene().name == "MGF_BOSS")
        {

            // Same rules again, using On3 and secret3.
            if (playerEntred && firePressed && !On3 && secret3 == 0)
            {
                PlayerPrefs.SetInt("SecretScores", secScores + 1);
                textObj.SetActive(true);
                On3 = true;
                tmr += Time.deltaTime;
                text.text = secScores + secretNotification;
            }

            if (On3)
            {
                tmr += Time.deltaTime;
                if (tmr > 4f)
                {
                    textObj.SetActive(false);

                }
            }
        }
        // Cleared after every physics step, so one press is used at most once.
        firePressed = false;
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
        }
    }
}
