/*
 * Runs the boss-fight control panel, where a growing set of the four vitejka units must be Farted
 * before a Fire press inside the panel's trigger can land one hit on the mg_ai boss. Each Update
 * picks the current stage from attacks, then lights the panel and sets Ready once every unit that
 * stage needs is Farted. A hit clears each unit's Farted and FartTmr, so the next stage has to be
 * earned again. A hit also sets the static isAttacked, which plays the explosion animators for 2
 * seconds, or plays the second animation for 4 seconds after the fourth hit.
 */
using UnityEngine;

public class ctrl_panel_boss : MonoBehaviour
{
    public Sprite ctrl_panel_on;
    public Sprite ctrl_panel_off;

    public int FartScore;

    vitejka1_script vit1;
    vitejka2_script vit2;
    vitejka3_script vit3;
    vitejka4_script vit4;
    /// <summary>
    /// Stage flags: each becomes true once attacks passes its stage, and a stage method offers
    /// Ready only while its own flag is still false.
    /// </summary>
    bool firstAttack;
    bool secondAttack;
    bool thirdAttack;
    bool fourthAttack;
    /// <summary>
    /// Every Update overwrites Ready through the stage methods, so it only reflects this frame's
    /// unit states.
    /// </summary>
    public bool Ready;
    /// <summary>
    /// Also read by the vitejka scripts: units 2, 3 and 4 activate at 1, 2 and 3 hits.
    /// </summary>
    public int attacks;

    mg_ai mg;

    public int randomInt;

    /// <summary>
    /// Static, so it is shared by every instance and survives a scene load; Start clears it.
    /// </summary>
    public static bool isAttacked;
    /// <summary>
    /// Seconds the current explosion has played; reset to 0 when the explosion ends.
    /// </summary>
    public float isAttackedTmr;
    Animator anim;
    Animator anim2;

    Animator animExp1;
    Animator animExp2;
    Animator animExp3;

    public GameObject pushText;
    public GameObject polluted;

    /// <summary>
    /// While true, all four units are marked Farted every frame.
    /// </summary>
    public bool VITON;

    public bool playerEntred;

    public GameObject exp_sound_1;
    public AudioClip exp1;
    public GameObject exp_sound_2;
    public float tmrExpSound;

    // Use this for initialization
    void Start()
    {
        pushText.SetActive(false);
        firstAttack = false;
        secondAttack = false;
        thirdAttack = false;
        fourthAttack = false;
        isAttacked = false;
        isAttackedTmr = 0f;
        vit1 = GameObject.Find("vitejka_1").GetComponent<vitejka1_script>();
        vit2 = GameObject.Find("vitejka_2").GetComponent<vitejka2_script>();
        vit3 = GameObject.Find("vitejka_3").GetComponent<vitejka3_script>();
        vit4 = GameObject.Find("vitejka_4").GetComponent<vitejka4_script>();
        mg = GameObject.Find("MetalGear").GetComponent<mg_ai>();
        FartScore = 0;
        attacks = 0;
        Ready = false;
        anim = polluted.GetComponent<Animator>();
        animExp1 = GameObject.Find("explosion").GetComponent<Animator>();
        animExp2 = GameObject.Find("explosion2").GetComponent<Animator>();
        animExp3 = GameObject.Find("explosion3").GetComponent<Animator>();
        anim2 = pushText.GetComponent<Animator>();
        playerEntred = false;
        tmrExpSound = 0f;
        exp_sound_1.SetActive(false);
        exp_sound_2.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (playerEntred)
        {
            if (Input.GetButtonDown("Fire") && Ready == true)
            {
                // On a hit, all four units are cleared and Ready is dropped; the stage methods
                // further down this Update then recompute Ready from the cleared units.
                BossFightArea.titanDoorOn = true;
                vit1.Farted = false;
                vit1.FartTmr = 0;
                vit2.Farted = false;
                vit2.FartTmr = 0;
                vit3.Farted = false;
                vit3.FartTmr = 0;
                vit4.Farted = false;
                vit4.FartTmr = 0;
                Ready = false;
                attacks++;
                // Each hit takes one health from mg_ai; the stages allow four hits at most.
                mg.curHealth--;
                isAttacked = true;
            }
            if (Ready)
            {
                pushText.SetActive(true);
            }
            if (Ready == false)
            {
                pushText.SetActive(false);
            }
        }
        if (VITON)
        {
            vit1.Farted = true;
            vit2.Farted = true;
            vit3.Farted = true;
            vit4.Farted = true;
        }
        // Hits 1 to 3 play "on" for 2 seconds. fourthAttack is only set further down, so on the
        // frame of the fourth hit this branch runs once, and from the next frame the longer branch
        // takes over, keeping the time already counted.
        if(isAttacked == true && fourthAttack == false)
        {
            exp_sound_1.SetActive(true);
            animExp1.SetBool("on", true);
            animExp2.SetBool("on", true);
            animExp3.SetBool("on", true);
            tmrExpSound += Time.deltaTime;
            isAttackedTmr += Time.deltaTime;
            if(isAttackedTmr >= 2)
            {
                animExp1.SetBool("on", false);
                animExp2.SetBool("on", false);
                animExp3.SetBool("on", false);
                isAttacked = false;
                isAttackedTmr = 0;
            }
        }
        // After the fourth hit, "on" is cleared and "on2" plays for 4 seconds.
        if (isAttacked == true && fourthAttack == true)
        {
            exp_sound_2.SetActive(true);
            animExp1.SetBool("on", false);
            animExp2.SetBool("on", false);
            animExp3.SetBool("on", false);
            animExp1.SetBool("on2", true);
            animExp2.SetBool("on2", true);
            animExp3.SetBool("on2", true);
            isAttackedTmr += Time.deltaTime;
            if (isAttackedTmr >= 4)
            {
                animExp1.SetBool("on2", false);
                animExp2.SetBool("on2", false);
                animExp3.SetBool("on2", false);
                isAttacked = false;
                isAttackedTmr = 0;
            }
        }

        // Each later stage call overwrites Ready and the sprite, so the highest stage reached
        // decides. Example: with attacks 2, whatever SecondAttack sets is overwritten by
        // ThirdAttack, which decides from units 1 to 3.
        if (attacks < 1)
        {
            FirstAttack();
        }
        if(attacks >= 1)
        {
            firstAttack = true;
            SecondAttack();    
        }
        if(attacks >=2)
        {
            secondAttack = true;
            ThirdAttack();
        }
        if(attacks >= 3)
        {
            thirdAttack = true;
            FourthAttack();
        }
        // From 4 hits FourthAttack still runs but fails its check, so the panel stays off for
        // good.
        if(attacks >= 4)
        {
            fourthAttack = true;
        }
        // The polluted animator follows Ready.
        if(Ready == true)
        {
            anim.SetBool("on", true);
        }
        if(Ready == false)
        {
            anim.SetBool("on", false);
        }
    }
    /// <summary>
    /// Only a Player-tagged collider sets playerEntred; leaving also hides the prompt.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            playerEntred = true;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            pushText.SetActive(false);
            playerEntred = false;
        }
    }

    /// <summary>
    /// Stage 1 needs unit 1 alone.
    /// </summary>
    private void FirstAttack()
    {

        if (vit1.Farted == true && firstAttack == false)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = ctrl_panel_on;
            Ready = true;
        }       
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = ctrl_panel_off;
            Ready = false;          
        }
    }

    private void SecondAttack()
    {

        if(vit1.Farted == true && vit2.Farted == true && firstAttack == true && secondAttack == false)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = ctrl_panel_on;
            Ready = true;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = ctrl_panel_off;
            Ready = false;
        }
    }

    private void ThirdAttack()
    {

        if (vit1.Farted == true && vit2.Farted == true && vit3.Farted == true && secondAttack == true && thirdAttack == false)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = ctrl_panel_on;
            Ready = true;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = ctrl_panel_off;
            Ready = false;
        }
    }

    /// <summary>
    /// Stage 4 needs all four units.
    /// </summary>
    private void FourthAttack()
    {
        if (vit1.Farted == true && vit2.Farted == true && vit3.Farted == true && vit4.Farted == true && thirdAttack == true && fourthAttack == false)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = ctrl_panel_on;
            Ready = true;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = ctrl_panel_off;
            Ready = false;
        }
    }


}
