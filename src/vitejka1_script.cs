/*
 * Controls the first vitejka unit of the boss fight. While the player stands in its trigger, Fire
 * marks it Farted, which swaps to the off sprite, stops the propeller_1 animation and pauses its
 * audio. Farted clears after 30 seconds, or sooner when ctrl_panel_boss lands a hit. While the
 * player stays inside and the unit is not Farted, the fartText prompt is shown.
 */
using UnityEngine;

public class vitejka1_script : MonoBehaviour
{
    public bool Farted;
    playerAttackMGF playerAtt;
    public float FartTmr;
    GameObject vitejka;
    public Sprite vitejka_on;
    public Sprite vitejka_off;
    Animator anim;
    ctrl_panel_boss ctrlpanel;

    public float tmr;

    public GameObject fartText;
    Animator fartTextAnim;

    public bool playerEntred;

    public AudioSource source;

    // Use this for initialization
    void Start()
    {
        Farted = false;
        FartTmr = 0;
        playerAtt = FindObjectOfType<playerAttackMGF>();
        anim = GameObject.Find("propeller_1").GetComponent<Animator>();
        ctrlpanel = FindObjectOfType<ctrl_panel_boss>();
        fartTextAnim = fartText.GetComponent<Animator>();
        playerEntred = false;
    }
    // Update is called once per frame
    void Update()
    {

        // SpriteSwap runs before the input check, so a Fire press shows on the next frame.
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
            // Strict test: Farted clears on the first frame past 30 seconds.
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

    void OnTriggerEnter2D(Collider2D col)
    {
            // Once mg_ai.isDied is set, neither entry nor exit changes playerEntred.
            if (!mg_ai.isDied)
        {
            if (col.tag == "Player")
                playerEntred = true;

        }
    }

    void OnTriggerStay2D(Collider2D col)
    {

        if (col.gameObject.tag == "Player" && Farted == false && !mg_ai.isDied)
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
            gameObject.GetComponent<SpriteRenderer>().sprite = vitejka_off;
            anim.SetBool("Stop", true);
            source.Pause();

        }

        if (Farted == false)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = vitejka_on;
            anim.SetBool("Stop", false);
            source.UnPause();
        }
    }
}
