/*
 * Drives the player hero each frame: input becomes Rigidbody2D velocity, a 10 second countdown
 * kills the hero when it runs out, and timed pickups set one boost flag, recolor and relabel the
 * timer bar, and restart the countdown when they expire. Hits arrive through Damage, which starts
 * a 1.5 second blink; zero health and an expired countdown both end in Die, which sets isDied so
 * Update stops. The GreenPeas pickup enters a fly attack that flyAway continues with a rise, after
 * which Update lowers the hero back to ground height. resurect undoes all of this state for a
 * respawn at the origin.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Player controller: movement, health, a countdown that kills the hero when it expires, timed
/// pickups and the Green Peas fly attack.
/// </summary>
public class HeroBehavior : MonoBehaviour
{

    /// <summary>
    /// Speed applied to input; Start copies regularSpeed into it, and only the speed-up boost
    /// changes it, to 1.5 times regularSpeed until expiry divides it back.
    /// </summary>
    float currentSpeed = 5f;

    public float regularSpeed = 5f;
    Animator anim;
    Animation anima;
    Vector3 direction;
    /// <summary>
    /// Set by Die and cleared only by resurect; while true Update does nothing and Damage ignores
    /// hits. Enemies read it to stop attacking.
    /// </summary>
    public bool isDied;
    /// <summary>
    /// While true Update skips all of its per-frame work, including the countdown and boost expiry,
    /// so time keeps running against deadTmr and boostTmr.
    /// </summary>
    public bool isNotEnable;
    bool isDamaged;
    /// <summary>
    /// Pauses the countdown; set by customUISetup and the GreenPeas pickup, cleared by resetUI, by
    /// fly attack landing and by resurect.
    /// </summary>
    public bool isBooster = false;
    bool isFacingRight = true;
    public bool isSneakyBoost = false;
    /// <summary>
    /// Set by the GreenPeas pickup; while true Update returns before blinking, input and depth
    /// sorting, and Damage ignores hits.
    /// </summary>
    public bool isFlyAttack;
    bool isGodMode;
    bool isWeakFart;
    bool isBerserk;
    bool isSpeedUp;
    bool isFlyAway;
    bool isMultiply;
    /// <summary>
    /// Either 0 or 50; overlapping adds it to z, so toggling it makes the sprite blink by depth.
    /// </summary>
    public float blinkFloat;
    float blinkTimer;
    /// <summary>
    /// Absolute end time shared by two states: the damage blink (hit time plus 1.5) and the fly
    /// rise (flyAway time plus 1.5).
    /// </summary>
    float tmr;
    /// <summary>
    /// Absolute end time of the current timed boost, except after the GreenPeas pickup, where it
    /// holds the pickup time.
    /// </summary>
    float boostTmr;
    public AudioClip dieSound;
    public AudioClip hurtSound;
    public AudioClip smallFartSound;
    public AudioClip explodeDieSound;
    public AudioClip burpBoostSound;
    public AudioSource audioSource;
    /// <summary>
    /// Absolute time at which the countdown reaches zero; Update divides the time left by 10 to get
    /// the bar fraction.
    /// </summary>
    public float deadTmr;
    public Transform tmrUI;
    public Text tmrTextUI;
    Image imageTimerUI;
    public Rigidbody2D myRigidbody;
    public Transform assPoint;
    public GameObject fartTracePrefab;
    public GameObject massAttack;
    public Image fartFog;
    Color timerCustomColor;
    /// <summary>
    /// Both standard values are captured in Start from the scene's timer UI and restored by resetUI
    /// after each boost.
    /// </summary>
    Color standartTimerColor;
    string timerCustomName;
    string standartTimerName;
    playerAttack attack;
    /// <summary>
    /// Every Collider2D on this object, gathered once in Start and switched on or off together by
    /// setCollidersTurn.
    /// </summary>
    Collider2D[] colliders;
    SpriteRenderer mySprite;
    attackTrigger attTrigger;
    public int curHealth;
    public int maxHealth;
    MainGameScore score;
    public BoostersSoundsScript boostersSound;
    /// <summary>
    /// Overlay shown on death by health; reduce is shown on death by the countdown, and resurect
    /// hides both.
    /// </summary>
    public GameObject busted;
    public GameObject reduce;

    void Start()
    {
        score = FindObjectOfType<MainGameScore>();
        currentSpeed = regularSpeed;
        attTrigger = GetComponentInChildren<attackTrigger>();
        mySprite = GetComponent<SpriteRenderer>();
        // tmrUI must carry an Image, since the timer bar color is read and written through it.
        imageTimerUI = tmrUI.GetComponent<Image>();
        attack = GetComponent<playerAttack>();
        colliders = GetComponents<Collider2D>();
        myRigidbody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        curHealth = maxHealth;
        // Countdown window of 10 seconds; the timer bar shows the remaining fraction.
        deadTmr = Time.time + 10f;
        // Read before any boost relabels the timer, so these are the scene's original text and
        // color.
        standartTimerName = tmrTextUI.text;
        standartTimerColor = imageTimerUI.color;
    }

    void Update()
    {
        // Pause is a static flag, so one pause switch freezes the hero along with everything else
        // that checks it.
        if (!ZombieMain2Pause.isPause)
            if (!isDied)
            {
                if (!isNotEnable)
                {
                    // Fraction of the 10 second countdown left, for example 4 seconds remaining
                    // gives 0.4.
                    float dTmr = (deadTmr - Time.time) / 10f;
                    // Health is checked before the countdown, so a frame with both at zero shows
                    // the busted overlay and the Die animation.
                    if (curHealth <= 0)
                    {
                        Die();
                        busted.SetActive(true);
                        anim.SetBool("Die", true);
                        return;
                    }
                    // Countdown is paused while any boost is active; resetUI restarts it at 10
                    // seconds.
                    if (!isBooster)
                    {
                        // Only reached without an active boost; for example deadTmr equal to
                        // Time.time gives dTmr 0 and the explode death.
                        if (dTmr <= 0)
                        {
                            Die();
                            reduce.SetActive(true);
                            anim.SetBool("ExplodeDie", true);
                            return;
                        }
                        else
                        {
                            if (dTmr < 0)
                            {
                                dTmr = 0;
                            }
                            else
                            {
                                // Never above 1; a value over 1 means deadTmr got ahead of 10
                                // seconds, so it is restarted.
                                if (dTmr > 1)
                                {
                                    deadTmr = Time.time + 10f;
                                    dTmr = 1;
                                }
                            }
                            // Scales the bar on x alone, so it shrinks from its pivot as the
                            // countdown runs down.
                            tmrUI.localScale = new Vector3(dTmr, 1f, 1f);
                        }
                    }
                    // Clamps health to maxHealth each frame, so anything adding health above the
                    // maximum is cut back here.
                    if (curHealth > maxHealth)
                    {
                        curHealth = maxHealth;
                    }
                    // Only one boost is handled per frame in this order; the flags are expected to
                    // be exclusive since pickups overwrite the shared boostTmr.
                    if (isSpeedUp)
                    {
                        if (boostTmr < Time.time)
                        {
                            // Reverses the 1.5 multiplier applied on pickup.
                            currentSpeed = currentSpeed / 1.5f;
                            anim.speed = 1f; isSpeedUp = false;
                            resetUI();
                        }
                        else
                        {
                            customUIDifference();
                        }
                    }
                    else
                    {
                        if (isSneakyBoost)
                        {
                            if (boostTmr < Time.time)
                            {
                                // Restores full opacity after the 0.5 alpha set on the sneaky
                                // pickup.
                                mySprite.color = new Color(1f, 1f, 1f, 1f);
                                // Restores the Player tag that enemies compare against when
                                // chasing.
                                tag = "Player";
                                isSneakyBoost = false;
                                resetUI();
                            }
                            else
                            {
                                customUIDifference();
                            }
                        }
                        else
                        {
                            if (isBerserk)
                            {
                                if (boostTmr < Time.time)
                                {
                                    // Returns attack damage from the berserk value 5 to the normal
                                    // 1.
                                    attTrigger.dmg = 1;
                                    isBerserk = false;
                                    resetUI();
                                }
                                else
                                {
                                    customUIDifference();
                                }
                            }
                            else
                            {
                                if (isGodMode)
                                {
                                    if (boostTmr < Time.time)
                                    {
                                        // God mode only blocks Damage, so ending it needs nothing
                                        // beyond the flag and the UI reset.
                                        isGodMode = false;
                                        resetUI();
                                    }
                                    else
                                    {
                                        customUIDifference();
                                    }
                                }
                                else
                                {
                                    if (isWeakFart)
                                    {
                                        if (boostTmr < Time.time)
                                        {
                                            // Weak fart changes three places on pickup (attack
                                            // flag, trigger damage, animation), and all three are
                                            // undone here.
                                            attack.isWeakFart = false;
                                            attTrigger.dmg = 1;
                                            anim.SetBool("Weak", false);
                                            isWeakFart = false;
                                            resetUI();
                                        }
                                        else
                                        {
                                            customUIDifference();
                                        }
                                    }
                                    else
                                    {
                                        if (isMultiply)
                                        {
                                            if (boostTmr < Time.time)
                                            {
                                                isMultiply = false;
                                                // Static score multiplier, set to 2 on pickup and
                                                // restored to 1 here.
                                                MainGameScore.boostFactor = 1;
                                                resetUI();
                                            }
                                            else
                                            {
                                                customUIDifference();
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                    // While the fly attack runs, movement, blinking and depth update are all
                    // skipped.
                    if (isFlyAttack)
                    {
                        // isFlyAway is set by flyAway; until then the hero stays in place with
                        // only the fog fading in.
                        if (isFlyAway)
                        {
                            if (tmr < Time.time)
                            {
                                // Velocity is set every frame of the descent, so collisions or
                                // other forces cannot change its rate.
                                myRigidbody.velocity = new Vector2(0, -1);
                                // Descends at 1 unit per second until reaching the ground height
                                // -0.208.
                                if (transform.position.y <= -0.208)
                                {
                                    myRigidbody.velocity = new Vector2(0, 0);
                                    isFlyAway = false;
                                    isFlyAttack = false;
                                    // Landing clears isBooster directly instead of through
                                    // resetUI, so the timer text, color and deadTmr are left as
                                    // they were and the countdown resumes on the next frame.
                                    isBooster = false;
                                    anim.SetBool("FlyAttack", false);
                                    fartFog.color = new Color(1f, 1f, 1f, 0f);
                                    // Colliders come back only after landing, so the hero cannot
                                    // be hit or pick things up while airborne.
                                    setCollidersTurn(true);
                                    boostersSound.stopAllSounds();
                                }
                                else
                                {
                                    // Turned off every descent frame; it was turned on every frame
                                    // of the rise.
                                    massAttack.SetActive(false);
                                    // Fog fades from 0.5 to 0 over 1.5 seconds of descent.
                                    float alpha = Mathf.Lerp(0.5f, 0f, (Time.time - tmr) / 1.5f);//чем меньше делим, тем больше эта величина. Иными словами, чем меньше делим, тем дальше точка
                                    fartFog.color = new Color(1f, 1f, 1f, alpha);
                                }
                            }
                            else
                            {
                                // Mass attack is active only during the 1.5 second rise after
                                // flyAway.
                                massAttack.SetActive(true);
                            }
                        }
                        // Fog fades in from 0 to 0.5 over the first 1.5 seconds after pickup.
                        if (boostTmr + 1.5f > Time.time)
                        {
                            float alpha = Mathf.Lerp(0f, 0.5f, (Time.time - boostTmr) / 1.5f);//чем меньше делим, тем больше эта величина. Иными словами, чем меньше делим, тем дальше точка
                            fartFog.color = new Color(1f, 1f, 1f, alpha);
                        }
                        // Returning here skips the blink, movement and overlapping for the whole
                        // fly attack, so depth is not updated while flying.
                        return;
                    }
                    // The blink ends when tmr passes, 1.5 seconds after the hit; until then
                    // blinkFloat toggles 50, 0, 50 every 0.2 seconds.
                    if (isDamaged)
                    {
                        if (tmr < Time.time)
                        {
                            blinkFloat = 0;
                            isDamaged = false;
                        }
                        else
                        {
                            if (blinkTimer < Time.time)
                            {
                                blinkTimer = Time.time + 0.2f;
                                blinkFloat = -blinkFloat + 50f;
                            }
                        }
                    }

                    if (!isDied)
                    {
                        if (!isFlyAttack)
                        {
                            // While the attack runs, input is not read and the Rigidbody2D keeps
                            // whatever velocity it last had.
                            if (!attack.isAttack)
                            {
                                // GetAxis gives values from -1 to 1, and the 0.3 threshold below
                                // decides when a direction counts as diagonal.
                                float moveHorizontal = Input.GetAxis("Horizontal");
                                float moveVertical = Input.GetAxis("Vertical");
                                // Diagonal input scales by 0.7071 so diagonal speed matches
                                // straight speed.
                                if (moveHorizontal > 0.3 && moveVertical > 0.3 || moveHorizontal < -0.3 && moveVertical > 0.3 || moveHorizontal < -0.3 && moveVertical < -0.3 || moveHorizontal > 0.3 && moveVertical < -0.3)
                                {
                                    // Each pair of assignments ends with x from horizontal input
                                    // and y from the previous x velocity.
                                    myRigidbody.velocity = new Vector2(moveVertical * currentSpeed * 0.7071f, myRigidbody.velocity.y);
                                    myRigidbody.velocity = new Vector2(moveHorizontal * currentSpeed * 0.7071f, myRigidbody.velocity.x);
                                }
                                else
                                {
                                    myRigidbody.velocity = new Vector2(moveVertical * currentSpeed, myRigidbody.velocity.y);
                                    myRigidbody.velocity = new Vector2(moveHorizontal * currentSpeed, myRigidbody.velocity.x);
                                }
                                // Only exact zero on both axes stops the Move animation, so
                                // smoothed axis values keep it playing until they settle.
                                if (moveHorizontal == 0 && moveVertical == 0)
                                {
                                    anim.SetBool("Move", false);
                                }
                                else
                                {
                                    anim.SetBool("Move", true);
                                }
                                // Facing follows only horizontal input; vertical movement keeps
                                // the current facing.
                                if (moveHorizontal > 0 && !isFacingRight)
                                    Flip();
                                else if (moveHorizontal < 0 && isFacingRight)
                                    Flip();
                            }
                        }
                    }
                    // Runs each non-flying frame so the depth keeps up with y and the blink
                    // offset.
                    overlapping();
                }

            }
    }
    void Flip()
    {
        isFacingRight = !isFacingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }
    /// <summary>
    /// Shared by both death paths; the caller chooses which overlay and animation to show.
    /// </summary>
    void Die()
    {
        // Stops movement and zeroes the blink before overlapping, so the body rests at the depth
        // of its own height.
        myRigidbody.velocity = new Vector2(0, 0);
        // The attack trigger is a child collider, so it is disabled separately from the colliders
        // on this object.
        attTrigger.GetComponent<Collider2D>().enabled = false;
        blinkFloat = 0f;
        overlapping();
        isDied = true;
        // Death resets the global alarm and score factor and counts the death in saved prefs.
        MentBehavior.isAlarm = false;
        MainGameScore.factor = 1;
        // Disabling every collider keeps enemies and pickups from reaching the dead hero.
        setCollidersTurn(false);
        PlayerPrefs.SetInt("MainDeathCount", PlayerPrefs.GetInt("MainDeathCount") + 1);
        // Static flag raised on every death; resurect does not clear it.
        openBoostersStageMainScript.isCheck = true;
    }
    /// <summary>
    /// Restores every boost flag, animation and UI element so a respawn starts from a clean state
    /// at the origin.
    /// </summary>
    public void resurect()
    {
        // Kept disabled on respawn; something outside this method must enable the attack trigger
        // again.
        attTrigger.GetComponent<Collider2D>().enabled = false;
        resetUI();
        attTrigger.dmg = 1;
        // Clears the attack state held by playerAttack, so input is not blocked after respawn.
        attack.resetAttack();
        attack.isWeakFart = false;
        currentSpeed = regularSpeed;
        anim.speed = 1f;
        mySprite.color = new Color(1f, 1f, 1f, 1f);
        // Restores the Player tag in case the hero died while the sneaky boost had changed it.
        tag = "Player";
        anim.SetBool("Die", false);
        anim.SetBool("ExplodeDie", false);
        anim.SetBool("FlyAttack", false);
        anim.SetBool("Weak", false);
        setCollidersTurn(true);
        isDied = false;
        curHealth = maxHealth;
        // Fresh 10 second countdown; resetUI above sets the same value, and this line repeats it
        // after the other resets.
        deadTmr = Time.time + 10f;
        // Respawn is always at the world origin with zero velocity.
        transform.position = new Vector2(0, 0);
        myRigidbody.velocity = new Vector2(0, 0);
        reduce.SetActive(false);
        busted.SetActive(false);

        isDamaged = false;
        isGodMode = false;
        isWeakFart = false;
        isBerserk = false;
        isSneakyBoost = false;
        isSpeedUp = false;
        isFlyAway = false;
        isFlyAttack = false;
        isBooster = false;
        isMultiply = false;

        // Clears fly attack leftovers in case death happened mid-flight.
        massAttack.SetActive(false);
        fartFog.color = new Color(1f, 1f, 1f, 0f);
        boostersSound.stopAllSounds();

        GetComponent<SpriteRenderer>().enabled = true;
        blinkFloat = 0;
    }
    public void Damage(int dmg)
    {
        // Ignored during the 1.5 second blink after a hit, the fly attack and god mode.
        if (!isDamaged)
            if (!isDied)
            {
                if (!isFlyAttack)
                {
                    if (!isGodMode)
                    {
                        // Blink starts with offset 50 and first toggles to 0 after 0.2 seconds.
                        blinkTimer = Time.time + 0.2f;
                        blinkFloat = 50;
                        // A hit resets the score multiplier and the no-damage streak.
                        MainGameScore.factor = 1;
                        MainGameScore.dontHurtCount = 0;
                        // Health may drop below zero; Update catches any value at or below zero on
                        // the next frame.
                        curHealth = curHealth - dmg;
                        // Volume scale 8 on the hurt clip, louder than the other one-shots here.
                        audioSource.PlayOneShot(hurtSound, 8f);
                        isDamaged = true;
                        // Sets the 1.5 second window in which further hits are ignored.
                        tmr = Time.time + 1.5f;
                    }
                }
            }

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The tags are checked as an else-if chain, so one trigger contact applies at most one
        // pickup.
        if (coll.tag == "GreenPeas")
        {
            blinkFloat = 0;
            overlapping();
            // boostTmr marks the start time here, used for the fog fade-in, not an end time.
            boostTmr = Time.time;
            // GreenPeas does not call customUISetup, so the timer label and color stay unchanged,
            // and the pickup is destroyed here directly.
            myRigidbody.velocity = new Vector2(0, 0);
            anim.SetBool("FlyAttack", true);
            isFlyAttack = true;
            isBooster = true;
            // The trace prefab spawns at assPoint with its rotation and is not kept or destroyed
            // by this class.
            Instantiate(fartTracePrefab, assPoint.position, assPoint.rotation);
            Destroy(coll.gameObject);
            // Colliders off so nothing hits the hero while flying.
            setCollidersTurn(false);
            boostersSound.playFlySound();
            // Unlocks a Steam achievement and stores stats on every GreenPeas pickup.
            Steamworks.SteamUserStats.SetAchievement("ACH_BOOSTED");
            Steamworks.SteamUserStats.StoreStats();
        }
        else
        {
            if (coll.CompareTag("SpeedUp"))
            {
                // Picked up again while active it keeps the one 1.5 multiplier that expiry reverses.
                currentSpeed = regularSpeed * 1.5f;
                // Animation plays at double speed while moving at 1.5 times speed.
                anim.speed = 2f; isSpeedUp = true;
                // Saved preference Rus equal to 1 selects the Russian label; any other value
                // selects English.
                if (PlayerPrefs.GetInt("Rus") == 1)
                {
                    timerCustomName = "Кроссовки \"Где толчок\" Скорости";
                }
                else
                {
                    timerCustomName = "Snikers \"Where is toilet\" Speed";
                }
                timerCustomColor = new Color(0.7f, 1f, 0.8f);
                customUISetup(coll);
                boostersSound.playSpeedSound();
            }
            else
            {
                if (coll.CompareTag("Snake"))
                {
                    // Clears the static alarm flag at pickup, alongside the tag change that stops
                    // enemy chasing.
                    MentBehavior.isAlarm = false;
                    isSneakyBoost = true;
                    // Changing the tag makes enemies comparing against Player stop chasing.
                    tag = "Snake";
                    mySprite.color = new Color(1f, 1f, 1f, 0.5f);
                    if (PlayerPrefs.GetInt("Rus") == 1)
                    {
                        timerCustomName = "Невидимость Скрытного Шептуна";
                    }
                    else
                    {
                        timerCustomName = "Invisibility of Sneaky Fart";
                    }
                    timerCustomColor = new Color(0.6f, 0.6f, 0.6f);
                    customUISetup(coll);
                    boostersSound.playSneakySound();
                }
                else
                {
                    if (coll.CompareTag("DamagePeas"))
                    {
                        isBerserk = true;
                        // Berserk sets attack damage to 5; expiry or resurect restores 1.
                        attTrigger.dmg = 5;
                        if (PlayerPrefs.GetInt("Rus") == 1)
                        {
                            timerCustomName = "Пердеж Берсерка";
                        }
                        else
                        {
                            timerCustomName = "Fart of Berserk";
                        }
                        timerCustomColor = new Color(1f, 0.4f, 0.4f);
                        customUISetup(coll);
                        boostersSound.playBerserkSound();
                    }
                    else
                    {
                        if (coll.CompareTag("GodMode"))
                        {
                            isGodMode = true;
                            if (PlayerPrefs.GetInt("Rus") == 1)
                            {
                                timerCustomName = "Незаперживаемый";
                            }
                            else
                            {
                                timerCustomName = "Unfartable";
                            }
                            timerCustomColor = new Color(1f, 1f, 1f);
                            customUISetup(coll);
                            boostersSound.playGodSound();
                        }
                        else
                        {
                            if (coll.CompareTag("WeakFart"))
                            {
                                attack.isWeakFart = true;
                                anim.SetBool("Weak", true);
                                // Zero damage while the weak fart lasts; expiry restores 1.
                                attTrigger.dmg = 0;
                                isWeakFart = true;
                                if (PlayerPrefs.GetInt("Rus") == 1)
                                {
                                    timerCustomName = "Детский Пук";
                                }
                                else
                                {
                                    timerCustomName = "Baby Fart";
                                }
                                timerCustomColor = new Color(0.7f, 0.7f, 1f);
                                customUISetup(coll);
                                boostersSound.playWeakFartSound();
                            }
                            else
                            {
                                if (coll.CompareTag("Multiply"))
                                {
                                    if (PlayerPrefs.GetInt("Rus") == 1)
                                    {
                                        timerCustomName = "Сколько стоит твой пердеж? Х2";
                                    }
                                    else
                                    {
                                        timerCustomName = "What is your fart price? X2";
                                    }
                                    timerCustomColor = new Color(0.3f, 0.3f, 1f);
                                    isMultiply = true;
                                    // Doubles the static score boost factor for the boost's 10
                                    // seconds.
                                    MainGameScore.boostFactor = 2;
                                    customUISetup(coll);
                                    boostersSound.playMultiplySound();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Boost bar shows the remaining fraction of its 10 second duration.
    /// </summary>
    void customUIDifference()
    {
        // For example 7 seconds left gives 0.7; the boost chain calls this only while boostTmr is
        // still ahead.
        float dTmr = (boostTmr - Time.time) / 10f;
        tmrUI.localScale = new Vector3(dTmr, 1f, 1f);
    }
    /// <summary>
    /// Every timed boost lasts 10 seconds and consumes the pickup.
    /// </summary>
    void customUISetup(Collider2D coll)
    {
        // Picking up a boost while another is active overwrites this shared end time, so the
        // earlier boost expires with it.
        boostTmr = Time.time + 10f;
        isBooster = true;
        imageTimerUI.color = timerCustomColor;
        tmrTextUI.text = timerCustomName;
        // Destroys the pickup object after applying its effect, so one pickup is used once.
        Destroy(coll.gameObject);
    }
    void resetUI()
    {
        isBooster = false;
        imageTimerUI.color = standartTimerColor;
        tmrTextUI.text = standartTimerName;
        // Ending a boost gives the countdown a fresh 10 seconds.
        deadTmr = Time.time + 10f;
        // Stops booster sounds, so a boost's looping sound ends together with its timer.
        boostersSound.stopAllSounds();
    }
    void setCollidersTurn(bool on)
    {
        // Affects only the colliders found in Start, not those on child objects such as the attack
        // trigger.
        foreach (Collider2D coll in colliders)
        {
            coll.enabled = on;
        }
    }

    /// <summary>
    /// Called to start the fly attack rise; after 1.5 seconds Update starts the descent.
    /// </summary>
    public void flyAway()
    {
        isFlyAway = true;
        // Rises at 1 unit per second; after 1.5 seconds, at about 1.5 units up, Update switches to
        // the descent.
        myRigidbody.velocity = new Vector2(0, 1);
        tmr = Time.time + 1.5f;
    }
    public void smallFartPlay()
    {
        audioSource.PlayOneShot(smallFartSound);
    }
    public void dieSoundPlay()
    {
        audioSource.PlayOneShot(dieSound);
    }
    public void explodeDieSoundPlay()
    {
        audioSource.PlayOneShot(explodeDieSound);
    }
    public void burpBoostSoundPlay()
    {
        audioSource.PlayOneShot(burpBoostSound, 4f);
    }
    /// <summary>
    /// z is y plus the blink offset, so the hero sorts with the enemies by height and blinks by
    /// depth.
    /// </summary>
    public void overlapping()
    {
        // Uses the direction field as scratch, building x, y and z before one assignment to the
        // position.
        direction.z = transform.position.y + blinkFloat;
        direction.y = transform.position.y;
        direction.x = transform.position.x;
        transform.position = direction;
    }
}
