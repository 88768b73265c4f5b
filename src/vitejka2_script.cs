/*
 * Second vitejka unit: it follows the first unit's logic, with propeller_2 and an extra source2
 * object, but does nothing while off. off starts true, Update clears it once the panel's attacks
 * is above 0, and nothing in this class sets it back. While off, the unit keeps the off sprite and
 * a stopped propeller, ignores Fire and shows no prompt. When active, Fire inside the trigger sets
 * Farted for 30 seconds.
 */
using UnityEngine;


public class vitejka2_script : MonoBehaviour
{

    public bool Farted;
    playerAttackMGF playerAtt;
    ctrl_panel_boss panel;
    public float FartTmr;

    public Sprite vitejka_on;
    public Sprite vitejka_off;
    Animator anim;

    /// <summary>
    /// True until the first hit; it gates input, the timer, source2 and the prompt.
    /// </summary>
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
        anim = GameObject.Find("propeller_2").GetComponent<Animator>();
        fartTextAnim = fartText.GetComponent<Animator>();
        // source2 stays inactive until the unit activates; after that Update enables it every
        // frame.
        source2.SetActive(false);
        playerEntred = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (panel.attacks > 0)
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
            anim.SetBool("Stop", true);
        }
    }

    /// <summary>
    /// Entry is recorded even while off, so a player already inside when the first hit lands can
    /// press Fire straight away.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (!mg_ai.isDied)
        {
            if (col.tag == "Player")
                playerEntred = true;
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {

        if (col.gameObject.tag == "Player" && Farted == false && off ==false && !mg_ai.isDied)
        {
            fartTextAnim.SetBool("on", true);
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
            anim.SetBool("Stop", true);

        }

        if (Farted == false)
        {
            source.UnPause();
            gameObject.GetComponent<SpriteRenderer>().sprite = vitejka_on;
            anim.SetBool("Stop", false);
        }
    }

}
