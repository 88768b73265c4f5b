/*
 * Drives the player in the MGF levels. It handles movement and facing, a screen index taken from
 * the x position, the elevator console sequence that loads the next scene, timed codec prompts
 * that pause play, gas slowdown, a damage immunity window with blinking, and death. Update only
 * records button presses and caps health; FixedUpdate does the rest and clears those records at
 * its end. State is shared through static flags such as OnPause, OnPause2, GGdied, isGased and
 * ggScreenNow, and through flags read from AlarmMGF, LevelMan, BossFightArea and ElevatorBackMove.
 * Damage and the trigger callbacks are the entry points from outside.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class HeroBehaviorMGF : MonoBehaviour
{

    /// <summary>
    /// Key passed to OpenStageScript.checkStage when an exit is reached: stage 1 for the elevator
    /// and stage 2 for the completeLevel trigger.
    /// </summary>
    private static string stagePrefs = "MGFLevels"; 

    Rigidbody2D myRigidbody;
    Animator anim;
    SpriteRenderer spriteRenderer;
    BoxCollider2D boxcol;
    Vector3 direction;

    public float maxSpeed = 5f;
    bool isFacingRight = true;
    /// <summary>
    /// Start copies this into curHealth, so the 12 written for curHealth never takes effect; Update
    /// also caps curHealth at this value.
    /// </summary>
    public int maxHealth;
    public int curHealth = 12;

    GameObject nextArea;
    GameObject prevArea;
    public Camera mainCamera;
    public GameObject panelDie;
    float tmrDie;
    public bool codecBool;
    public bool codecBool2;


    public static bool GGdied;
    /// <summary>
    /// Index of the x band the player stands in, from 1 to 6; CodecCall1 ties its two prompts to
    /// bands 2 and 5.
    /// </summary>
    public static int ggScreenNow = 1;

    float tmr;
    float tmr2;
    public float tmrCodec;
    float tmrCodec2;
    double tmr3;
    float tmrGased;

    public bool elevatorOn;
    public bool elevatorOff;
    public GameObject consolee;
    public GameObject panelElevatorGo;
    public GameObject panelElevatorOFF;
    public GameObject bok;
    public GameObject bok2;
    public GameObject loading;
    public GameObject codec;
    public GameObject codec2;
    public GameObject pushText;

    public static bool OnPause;
    public static bool OnPause2;
    public static bool talk;
    public static bool Codec1On;
    public static bool Codec2On;
    public static bool Codec3On;
    public static bool Codec4On;
    float tmrForElevatorCodec1;
    float tmrForElevatorCodec2;

    public static bool elevatorStop;
    public static bool cantMove;

    public static bool RookiesAnimGo;
    float GGXnew;
    public static bool isGased;
    public bool damaging;
    public bool god;
    public float blinking;
    public float tmrForGod;
    Vector3 directionB;
    public int countBlink;
    public bool playerEntred;
    /// <summary>
    /// Set by Update and cleared at the end of every FixedUpdate, even while paused, so a press is
    /// acted on in at most one physics step and presses made during a pause are dropped.
    /// </summary>
    bool firePressed, skipPressed;
    public GameObject elevatorSound;
    public AudioSource DieAudio;

    private void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        boxcol = GetComponent<BoxCollider2D>();
        boxcol.enabled = true;
        // Overrides any inspector value of curHealth, so the hero always starts at full health.
        curHealth = maxHealth;
        damaging = false;
        god = false;
        tmrForGod = 0f;
        GGdied = false;
        // Forces speed to 1 whatever the inspector says; FixedUpdate keeps restoring this same 1
        // whenever the hero is not paused, gassed or dead.
        maxSpeed = 1f;
        tmrDie = 0f;
        tmr2 = 0f;
        tmr = 0f;
        tmrCodec = 0f;
        tmrCodec2 = 0f;
        tmr3 = 0f;
        tmrGased = 0f;
        if (panelElevatorGo != null)
            panelElevatorGo.SetActive(false);
        if (panelDie != null)
            panelDie.SetActive(false);
        if (bok != null)
            bok.SetActive(false);
        if (bok2 != null)
            bok2.SetActive(true);
        if (panelElevatorOFF != null)
            panelElevatorOFF.SetActive(false);
        if (loading != null)
            loading.SetActive(false);
        if (codec != null)
            codec.SetActive(false);
        if (codec2 != null)
            codec2.SetActive(false);
        // Static fields keep their values across scene loads, so these are reset here; without
        // this a reloaded scene could start paused, gassed or dead.
        ggScreenNow = 1;
        
        Codec1On = false;
        Codec2On = false;
        Codec3On = false;
        Codec4On = false;
        tmrForElevatorCodec1 = 0f;
        tmrForElevatorCodec2 = 0f;
        elevatorStop = false;
        RookiesAnimGo = false;
        talk = false;
        OnPause = false;
        OnPause2 = false;
        isGased = false;

        blinking = 0f;
        countBlink = 0;





        TriggeredZoneBoss.talking = false;

        playerEntred = false;
        elevatorSound.SetActive(false);
        DieAudio.enabled = false;
        codecBool = false;
        codecBool2 = false;
    }

    private void Update()
    {
        // Presses are kept for the next physics step, which need not run in this frame.
        if (Input.GetButtonDown("Fire")) firePressed = true;
        if (Input.GetButtonDown("Skip")) skipPressed = true;


        // Caps health however it was raised; for example, 15 with maxHealth 12 becomes 12.
        if (curHealth > maxHealth)
            curHealth = maxHealth;


    }
    void FixedUpdate()
    {
        // Either codec pause freezes the hero: the walking animation is turned off, velocity is
        // zeroed and nothing else in the step runs.
        if (OnPause || OnPause2)
        {
            anim.SetBool("Move", false);
            myRigidbody.velocity = new Vector2(0, 0);
        }
        else
        {
            // While BossFightArea reports a pause the whole step is skipped, and velocity stays as
            // it was.
            if (!BossFightArea.isPaused)
            {
                // Console input inside the ActionArea trigger: Fire starts the elevator when
                // AlarmMGF.Alarm is off, and shows the out-of-order panel when it is on.
                if (playerEntred == true)
                {
                    if (firePressed && AlarmMGF.Alarm == false)
                    {
                        panelElevatorGo.SetActive(true);
                        consolee.SetActive(true);
                        elevatorOn = true;
                    }

                    if (firePressed && AlarmMGF.Alarm == true)
                    {
                        panelElevatorOFF.SetActive(true);
                        elevatorOff = true;
                        pushText.SetActive(false);
                    }

                    // The push hint stays on while the hero is in the area, no alarm is raised and
                    // the elevator has not been started.
                    if (AlarmMGF.Alarm == false && elevatorOn == false)
                    {
                        pushText.SetActive(true);
                    }
                }

                var moveVertical = Input.GetAxis("Vertical");
                var moveHorizontal = Input.GetAxis("Horizontal");
                if (moveHorizontal == 0f && moveVertical == 0f)
                {
                    anim.SetBool("Move", false);
                }
                else
                {
                    anim.SetBool("Move", true);
                }
                // Diagonal input, where both axes exceed 0.3 in magnitude, scales speed by 0.7071,
                // about 1/√2, instead of using the full maxSpeed.
                if (moveHorizontal > 0.3f && moveVertical > 0.3f || moveHorizontal < -0.3f && moveVertical > 0.3f || moveHorizontal < -0.3f && moveVertical < -0.3f || moveHorizontal > 0.3f && moveVertical < -0.3f)
                {
                    myRigidbody.velocity = new Vector2(moveVertical * maxSpeed * 0.7071f, myRigidbody.velocity.y);
                    myRigidbody.velocity = new Vector2(moveHorizontal * maxSpeed * 0.7071f, myRigidbody.velocity.x);
                }
                else
                {
                    myRigidbody.velocity = new Vector2(moveVertical * maxSpeed, myRigidbody.velocity.y);
                    myRigidbody.velocity = new Vector2(moveHorizontal * maxSpeed, myRigidbody.velocity.x);
                }


                // Keeps z equal to y. The blink below moves z to -20, and this restores it on the
                // next step.
                if (transform.position.y != transform.position.z)
                {
                    direction.z = transform.position.y;
                    direction.y = transform.position.y;
                    direction.x = transform.position.x;
                    transform.position = direction;
                }

                // Facing changes only while the hero is alive, unpaused and not attacking, so an
                // attack keeps its direction.
                if (GGdied == false && OnPause == false && OnPause2 == false && GetComponent<playerAttackMGF>().attacking == false)
                {
                    if (moveHorizontal > 0 && !isFacingRight)
                    {
                        Flip();
                    }
                    else if (moveHorizontal < 0 && isFacingRight)
                    {
                        Flip();
                    }
                }


                // Bands are 3 units wide starting at x 1.5: x 6 gives screen 3 and x 15 gives
                // screen 6. All comparisons are strict, so at exactly 4.5, or past 16.5, no branch
                // fires and the previous value stays. Screen 1 also needs y below 0.5.
                if (gameObject.transform.position.x < 1.5)
                {
                    if (gameObject.transform.position.y < 0.5)
                    {
                        ggScreenNow = 1;
                    }
                }


                if (gameObject.transform.position.x > 1.5)
                {
                    if (gameObject.transform.position.x < 4.5)
                    {
                        ggScreenNow = 2;
                    }
                }

                if (gameObject.transform.position.x > 4.5)
                {
                    if (gameObject.transform.position.x < 7.5)
                    {
                        ggScreenNow = 3;
                    }
                }

                if (gameObject.transform.position.x > 7.5)
                {
                    if (gameObject.transform.position.x < 10.5)
                    {
                        ggScreenNow = 4;
                    }
                }

                if (gameObject.transform.position.x > 10.5)
                {
                    if (gameObject.transform.position.x < 13.5)
                    {
                        ggScreenNow = 5;
                    }
                }

                if (gameObject.transform.position.x > 13.5)
                {
                    if (gameObject.transform.position.x < 16.5)
                    {
                        ggScreenNow = 6;
                    }
                }






                // Elevator sequence, timed from the Fire press. The sound starts at once and bok
                // shows after 1 s. After 5 s the panel gives way to the loading screen. At 5.5 s
                // stage progress is recorded and MGF_EL_BEGIN loads. tmr is never reset, because
                // the scene change ends the sequence.
                if (elevatorOn == true)
                {
                    
                    elevatorSound.SetActive(true);
                    tmr += Time.deltaTime;

                    if (tmr > 5f)
                    {
                        panelElevatorGo.SetActive(false);
                    }
                    if (tmr > 1f)
                    {
                        bok.SetActive(true);
                    }
                    if (tmr > 5f)
                    {
                        loading.SetActive(true);
                    }

                    if (tmr > 5.5f)
                    {
                        OpenStageScript.checkStage(stagePrefs,1);
                        SceneManager.LoadScene("MGF_EL_BEGIN");
                    }
                }


                // The out-of-order panel hides after 5 s. The timer resets, but elevatorOff stays
                // set, so the timer keeps counting afterwards.
                if (elevatorOff == true)
                {
                    tmr2 += Time.deltaTime;
                    if (tmr2 > 5f)
                    {
                        panelElevatorOFF.SetActive(false);
                        tmr2 = 0f;
                    }
                }




                // Which codec logic runs depends on the level name: CodecCall1 for the main area
                // and CodecCall2 for the elevator.
                if (LevelMan.level == "MGF_Main")
                {
                    CodecCall1();
                }

                if (LevelMan.level == "MGF_Elevator")
                {
                    CodecCall2();
                }



                // bok2, shown since Start, hides 3 s after ElevatorBackMove reports the end of the
                // ride.
                if (ElevatorBackMove.EndOfElevator == true)
                {
                    tmr3 += Time.deltaTime;
                    if (tmr3 > 3f)
                    {
                        bok2.SetActive(false);
                    }
                }

                // Gas slows the hero to 0.7 and plays the frozen animation for 8 s. The return to
                // speed 1 below is skipped while isGased holds.
                if (isGased == true)
                {
                    maxSpeed = 0.7f;
                    anim.SetBool("Frozen", true);
                    tmrGased += Time.deltaTime;
                    if (tmrGased > 8f)
                    {
                        isGased = false;
                        tmrGased = 0f;
                    }
                }

                // Die runs on every step once health is gone, because nothing here stops this
                // check after GGdied is set; Die's own timer relies on being called repeatedly.
                if (curHealth <= 0f)
                {
                    GGdied = true;
                    Die();
                }


                // A raised alarm hides both codec panels.
                if (AlarmMGF.Alarm)
                {
                    codec.SetActive(false);
                    codec2.SetActive(false);
                }

                if (elevatorOn == true)
                {
                    pushText.SetActive(false);
                }





                // Runs after the gas and death checks, so the slower speeds those set are not
                // overwritten while they hold.
                if (OnPause == false && isGased == false && GGdied == false && OnPause2 == false)
                {
                    maxSpeed = 1f;
                    anim.SetBool("Frozen", false);
                }


                // Damage opens a 2 s immunity window. god is raised on every step while damaging
                // holds, so it stays on for the whole window even if the blink loop clears it
                // sooner.
                if (damaging == true)
                {
                    tmrForGod += Time.deltaTime;
                    god = true;


                    if (tmrForGod >= 2f)
                    {
                        damaging = false;
                        god = false;
                        tmrForGod = 0f;
                        countBlink = 0;
                        blinking = 0f;
                    }
                }

                // Blinking: for the first 0.2 s of each cycle z is pushed to -20, then left at its
                // normal value until 0.6 s, when the cycle restarts. After three cycles, about 1.8
                // s, god is cleared here, though the damage window above raises it again until 2 s
                // have passed.
                if (god == true && GGdied == false)
                {
                    blinking += Time.deltaTime;
                    directionB = transform.position;
                    directionB.z = -20f;
                    if (blinking < 0.2f)
                    {
                        transform.position = directionB;
                    }

                    if (blinking > 0.2f)
                    {
                        directionB.z = transform.position.z;
                        transform.position = directionB;
                        if (blinking > 0.6f)
                        {
                            blinking = 0f;
                            countBlink++;
                        }
                        if (countBlink >= 3)
                        {
                            god = false;
                            countBlink = 0;
                            blinking = 0f;
                        }

                    }
                }
            }
            
        }
        firePressed = skipPressed = false;
    }

    /// <summary>
    /// Mirrors the sprite and any children by negating localScale.x, and records the new facing in
    /// isFacingRight.
    /// </summary>
    void Flip()
    {
        isFacingRight = !isFacingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    
    /// <summary>
    /// Called on every step while dead. It disables the collider, stops movement, clears the alarm
    /// and the Rookie watch and attack flags, and starts the death sound and animation. After 3 s
    /// of accumulated steps the death panel opens and the timer resets to count again from zero.
    /// </summary>
    void Die()
    {
        boxcol.enabled = false;
        maxSpeed = 0f;
        AlarmMGF.Alarm = false;
        RookieWatchTrigger.watched = false;
        RookieBehavior.attackMode = false;
        DieAudio.enabled = true;
        anim.SetBool("Die", true);
        tmrDie += Time.deltaTime;
        if (tmrDie > 3)
        {
            isGased = false;
            panelDie.SetActive(true);
            tmrDie = 0f;
        }
        
    }


    /// <summary>
    /// Ignored while dead or during the damage window. Health may drop below zero, which
    /// FixedUpdate treats as death; for example, curHealth 3 with Damage(5) gives -2, and the hero
    /// dies on the next step.
    /// </summary>
    public void Damage(int dmg)
    {
        if (GGdied == false && god == false && damaging == false)
        {
            curHealth -= dmg;
            damaging = true;
        }
    }

    /// <summary>
    /// The completeLevel trigger records stage 2 under MGFLevels and loads MGF_PRE_UNDER; the
    /// ActionArea trigger turns on console input.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "completeLevel")
        {
            OpenStageScript.checkStage(stagePrefs, 2);
            SceneManager.LoadScene("MGF_PRE_UNDER");
        }

        if (col.gameObject.name == "ActionArea")
        {
            playerEntred = true;
        }
    }

    /// <summary>
    /// Leaving the console area hides the push hint and stops Fire from acting on the console.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name == "ActionArea")
        {
            pushText.SetActive(false);
            playerEntred = false;
        }
    }





    /// <summary>
    /// Handles the prompts for screens 2 and 5; leaving a screen clears its flag and hides its
    /// panel. On the screen, with no alarm and the hero alive, a timer that is never reset runs, so
    /// the prompt is offered only within the first 4 s spent there across all visits. Pressing Skip
    /// while it shows pauses play and sets Codec1On or Codec2On, so the prompt is not offered
    /// again.
    /// </summary>
    void CodecCall1()
    {

        if (ggScreenNow != 2)
            codecBool = false;
        if (ggScreenNow != 5)
            codecBool2 = false;
        if (codecBool == false)
            codec.SetActive(false);
        if (codecBool2 == false)
            codec2.SetActive(false);


        if (ggScreenNow == 2 && AlarmMGF.Alarm == false && GGdied == false)
        {


            tmrCodec += Time.deltaTime;


            if (tmrCodec > 0f && tmrCodec < 4f && Codec1On == false)
            {
                codecBool = true;
            }



            if (codecBool == true)
            {
                codec.SetActive(true);
            }

            // Skip opens the codec. OnPause stops FixedUpdate's movement branch, so this method is
            // not called again until OnPause is cleared elsewhere.
            if (codecBool == true && skipPressed)
            {
                OnPause = true;
                maxSpeed = 0f;
                Codec1On = true;
            }



            if (tmrCodec > 4f)
                codecBool = false;
            if (ggScreenNow != 2)
                codecBool = false;
            if (Codec1On == true)
                codecBool = false;
        }




        if (ggScreenNow == 5 && AlarmMGF.Alarm == false && GGdied == false)
        {


            tmrCodec2 += Time.deltaTime;


            if (tmrCodec2 > 0f && tmrCodec2 < 4f && Codec2On == false)
            {
                codecBool2 = true;
            }



            if (codecBool2 == true)
            {
                codec2.SetActive(true);
            }
            if (codecBool2 == false)
            {
                codec2.SetActive(false);
            }

            // Same as screen 2, but it uses OnPause2 and Codec2On.
            if (codecBool2 == true && skipPressed)
            {
                OnPause2 = true;
                maxSpeed = 0f;
                Codec2On = true;
            }



            if (tmrCodec2 > 4f)
                codecBool2 = false;
            if (Codec2On == true)
                codecBool2 = false;

        }
    }


    /// <summary>
    /// Elevator codec. Once no alarm is raised and AlarmMGF.RookieCount is zero, it waits 2 s,
    /// shows the codec 1 s later, and 2 s after that pauses the hero and sets cantMove and
    /// Codec4On; Codec4On hides the codec in the same call. Example: with the conditions met at
    /// time 0, the codec appears near 3 s and the pause begins near 5 s.
    /// </summary>
    void CodecCall2()
    {

        if (AlarmMGF.Alarm == false && AlarmMGF.RookieCount == 0)
        {
            tmrForElevatorCodec1 += Time.deltaTime;
            if (tmrForElevatorCodec1 > 2)
            {
                tmrCodec += Time.deltaTime;
                if (tmrCodec > 1f && tmrCodec < 10f)
                {
                    codec.SetActive(true);
                    if (tmrCodec > 3f)
                    {
                        OnPause = true;
                        maxSpeed = 0f;
                        cantMove = true;
                        Codec4On = true;
                    }

                }
            }
        }
        if (Codec4On == true)
        {
            codec.SetActive(false);
        }



    }


}
