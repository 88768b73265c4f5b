/*
 * Fourth vitejka unit, with the same logic as the third but active once the panel's attacks
 * reaches 3. Until then it shows the off sprite, and Fire, the Farted timer and the prompt are all
 * skipped. When active, Fire inside the trigger sets Farted for 30 seconds, which pauses source
 * and swaps the sprite. The panel's final stage needs this unit together with the other three.
 */
using UnityEngine;

public class vitejka4_script : MonoBehaviour
{

    public bool Farted;
    playerAttackMGF playerAtt;
    ctrl_panel_boss panel;
    public float FartTmr;

    public Sprite vitejka_on;
    public Sprite vitejka_off;
    Animator anim;

    public bool off;

    public GameObject fartText;
    Animator fartTextAnim;

    public AudioSource source;
    public GameObject source2;

    public bool playerEntred;

    // Use this for initialization
    void Start()
    {
        off = true;
        FartTmr = 0;
        Farted = false;
        playerAtt = GameObject.FindGameObjectWithTag("Player").GetComponent<playerAttackMGF>();
        panel = GameObject.Find("panel_upr").GetComponent<ctrl_panel_boss>();
        fartTextAnim = fartText.GetComponent<Animator>();
        source2.SetActive(false);
        playerEntred = false;
    }

    // Update is called once per frame
    void Update()
    {
        // off is set only in Start and here, so once cleared the unit stays active.
        if (panel.attacks >= 3)
        {
            off = false;
        }
        if (off == false)
        {
            source2.SetActive(true);
            SpriteSwap();
            if (playerEntred)
            {
                if (Input.GetButtonDown("Fire"))
                {
                    Farted = true;
                }
            }

            if (Farted == true)
            {
                fartTextAnim.SetBool("on", false);
                FartTmr += Time.deltaTime;
                if (FartTmr > 30)
                {
                    Farted = false;
                    FartTmr = 0;
                }
            }
            if (Farted == false)
            {
                FartTmr = 0;
            }
        }
        if (off)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = vitejka_off;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Entry is recorded from 2 hits, but Fire is only read after Update clears off at 3.
        if (panel.attacks >= 2)
        {
            if (!mg_ai.isDied)
            { 
                if (col.tag == "Player")
                    playerEntred = true;
            }
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {

        // Stay also sets playerEntred, so a player already inside when the unit turns on needs no
        // new entry.
        if (col.gameObject.tag == "Player" && Farted == false && off == false && !mg_ai.isDied)
        {

            fartTextAnim.SetBool("on", true);
            playerEntred = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && !mg_ai.isDied)
        {
            fartTextAnim.SetBool("on", false);
            playerEntred = false;
        }
    }
    void SpriteSwap()
    {
        if (Farted == true)
        {
            source.Pause();
            gameObject.GetComponent<SpriteRenderer>().sprite = vitejka_off;

        }

        if (Farted == false)
        {
            source.UnPause();
            gameObject.GetComponent<SpriteRenderer>().sprite = vitejka_on;
        }
    }
}
