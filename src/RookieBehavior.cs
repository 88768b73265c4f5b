/*
 * Runs one guard's per-frame state machine. The guard patrols, detects the player by line casts,
 * shows an alert for 2 seconds, then chases with AILerp and punches at close range or shoots from
 * mid range on the player's screen. attackMode, peace, EndOfAlert and RayZapaleno are static, so
 * all guards share them. Damage starts a blinking invulnerable window with a 1.5 second freeze. At
 * zero health it plays the Farted animation, waits 7 seconds, decrements AlarmMGF.RookieCount and
 * destroys itself.
 */
using UnityEngine;
using System;

public class RookieBehavior : MonoBehaviour
{
    private bool isFacingRight = true;
    public Transform targ;

    public float moveSpd;
    private float maxDist;
    private float superMaxDist;
    private float thisDist;
    private bool alive = true;
    private HeroBehaviorMGF player;

    private UnityEngine.Vector2 direction;
    private UnityEngine.Vector2 direction2;
    private float onedirection;

    private Vector3 directionZ;

    public AudioClip attack;
    private float tmr;
    private float tmrDamage;
    private float tmrDestroy;
    private float tmrAnim;
    private float tmrAnim2;
    private float tmrFartIdle;

    private float blinking;
    private int countBlink;
    public bool God;
    public int curHealth = 5;
    public int maxHealth = 5;

    private Animator anim;

    /// <summary>
    /// Static: Damage or the end of any guard's alert puts every guard into chase, and each Start
    /// resets it to false.
    /// </summary>
    public static bool attackMode;
    public bool farted;
    private float delta;
    private float delta2;

    public float bulletSpeed = 100f;
    public bool lookingRight = true;

    public Transform pharos;
    public float MaxSpeed;
    public bool damaging;
    private bool attention;
    public GameObject attentionSprite;
    private float DestroyDist1;
    private float DestroyDist2;

    //Patrol
    public Transform[] Points;
    public float normSpeed = 1f;
    public float Distance;
    private int _currentPoint;
    private float timer;

    //Shoot
    public float distance2;
    public float wakeRange;
    public float shootInterval;
    public float bulletTimer;
    public GameObject bullet;
    public GameObject ShootTrigger;
    public Transform targetS;
    public Transform shootPoint;
    public bool awake;
    private bool isRookieAttack;
    private bool isAttackDone;
    private BoxCollider2D boxcol;
    private Vector3 newpos;

    private AILerp lerp;

    public Transform RayStart;
    public Transform RayStart1;
    public Transform RayStart2;
    public Transform RayEnd1;
    public Transform RayEnd;
    public Transform RayEnd2;

    public int rookieScreenNow;

    public static bool RayZapaleno;
    public bool RayZapaleno2;

    public static int rooks = 4;
    /// <summary>
    /// Static and shared: the quiet branch sets it true each frame and chase sets it false. The
    /// alert countdown runs while it is false.
    /// </summary>
    public static bool peace = true;
    
    public static bool EndOfAlert;
    public bool peaceL;
    public bool peaceD;

    public bool isMAtt;

    public AudioClip[] audioGunshot;
    public AudioClip[] audioPunch;
    public AudioClip audioAlert;
    public AudioSource sourceGunshot;
    public AudioSource sourcePunch;
    public AudioSource sourceAlert;
    private SpriteRenderer spriteRenderer;
    void Start()
    {
        attackMode = false;

        spriteRenderer = GetComponent<SpriteRenderer>();
        attentionSprite.SetActive(false);
        ShootTrigger.SetActive(false);
        curHealth = maxHealth;
        tmr = 0;
        // Distances in world units: within 0.18 the guard punches, and within 0.45 it may shoot.
        maxDist = 0.45f;
        superMaxDist = 0.18f;
        GameObject go = GameObject.FindGameObjectWithTag("Player");
        targ = go.transform;
        anim = GetComponent<Animator>();
        boxcol = GetComponent<BoxCollider2D>();
        player = go.GetComponent<HeroBehaviorMGF>();
        _currentPoint = 0;
        lerp = GetComponent<AILerp>();
        // Pathfinding stays off until the alert ends or EndOfAlert sends the guard home.
        lerp.enabled = false;

        // RayZapaleno is static, so any instance starting clears it for all guards.
        RayZapaleno = false;
        RayZapaleno2 = false;
        isMAtt = false;
    }

    void Update()
    {
        // Any pause flag skips the whole update, so every timer here freezes too.
        if (ZombieMain2Pause.isPause || HeroBehaviorMGF.OnPause || HeroBehaviorMGF.OnPause2)
        {
            return;
        }

        // Once defeated, only the 7 s removal countdown runs, and every branch below is skipped.
        if (farted)
        {
            tmrDestroy += Time.deltaTime;
            if(tmrDestroy >= 7)
            {
                ShootTrigger.SetActive(false);
                RookiesCount();
                Destroy(gameObject);
            }
            return;
        }

        // The return delays the removal countdown to the next frame.
        if(curHealth <= 0)
        {
            moveSpd = 0;
            lerp.enabled = false;
            boxcol.enabled = false;
            farted = true;
            ShootTrigger.SetActive(false);
            anim.SetBool("mAtt", false);
            isMAtt = false;
            anim.SetBool("Farted", farted);
            return;
        } 

        // While invulnerable, the sprite is hidden for the first 0.2 s of each 0.4 s cycle. After
        // 6 cycles, about 2.4 s, God clears.
        if(God)
        {
            blinking += Time.deltaTime;
            if(countBlink >= 6)
            {
                God = false;
                countBlink = 0;
                spriteRenderer.enabled = true;
            }
            else if(blinking < 0.2)
            {
                spriteRenderer.enabled = false;
            }

            else if(blinking > 0.2)
            {
                spriteRenderer.enabled = true;

                if(blinking > 0.4)
                {
                    blinking = 0;
                    countBlink++;
                }
            }

            // Damage sets damaging together with God, and the 1.5 s freeze is shorter than the
            // blink, so it is handled here. The return skips chase and patrol while reeling.
            if (damaging)
            {
                lerp.enabled = false;
                tmrDamage += Time.deltaTime;
                moveSpd = 0;
                anim.SetBool("damaging", true);
                anim.SetBool("mAtt", false);
                isMAtt = false;
                anim.SetBool("Attacking", false);
                if (tmrDamage >= 1.5)
                {                    
                    damaging = false;
                    lerp.enabled = true;
                    anim.SetBool("damaging", false);
                    tmrDamage = 0;
                }
                return;
            }
        }

        else if (!AlarmMGF.Alarm && !attackMode)
        {
            peace = true;
            Raycasting();
            tmrAnim2 = 0;
            ShootTrigger.SetActive(false);
            anim.SetBool("mAtt", false);
            isMAtt = false;
            anim.SetBool("Attacking", false);
        }
        // Alert phase: the guard stands still under the attention sprite, and after 2 s it starts
        // chasing and sets the shared attackMode.
        if (!peace && !isRookieAttack)
        {
            sourceAlert.clip = audioAlert;
            anim.SetBool("Stealth", false);
            moveSpd = 0;
            attentionSprite.SetActive(true);
            ShootTrigger.SetActive(false);
            tmrAnim2 += Time.deltaTime;
            // Play is called on every frame that falls in the first 0.1 s of the countdown.
            if(tmrAnim2 < 0.1f)
            {
                sourceAlert.Play();
            }
            if (tmrAnim2 >= 2)
            {
                lerp.target = targ;
                lerp.enabled = true;
                isRookieAttack = true;
                attentionSprite.SetActive(false);
                ShootTrigger.SetActive(true);
                moveSpd = MaxSpeed;
                attackMode = true;
            }
        }

        else if(attackMode && !damaging && !farted)
        {
            EndOfAlert = false;
            peace = false;
            bulletTimer += Time.deltaTime;

            delta = targ.position.x - transform.position.x;

            if (delta > 0 && !isFacingRight)
            {
                Flip();
            }

            else if (delta < 0 && isFacingRight)
            {
                Flip();
            }

            thisDist = Vector2.Distance(targ.transform.position, gameObject.transform.position);

            if (thisDist <= superMaxDist)
            {
                ShootTrigger.SetActive(false);
                moveSpd = 0;
                lerp.enabled = false;
                anim.SetBool("mAtt", true);
                anim.SetBool("Attacking", false);
                isMAtt = true;
                tmr += Time.deltaTime;
                // Punch cadence: the first hit lands after 0.75 s in range. Resetting to -0.15
                // spaces later hits 0.9 s apart, each costing the player 1 health.
                if(tmr >= 0.75)
                {
                    tmr = -0.15f;
                    player.curHealth -= 1;
                    sourcePunch.PlayOneShot(audioPunch[UnityEngine.Random.Range(0, audioPunch.Length)]);
                }
            }

            else if (thisDist <= maxDist && rookieScreenNow == HeroBehaviorMGF.ggScreenNow && bulletTimer >= shootInterval || isAttackDone)
            {
                anim.SetBool("Attacking", true);
                Attack();
                lerp.enabled = false;
                moveSpd = 0;

                tmr += Time.deltaTime;

                // After 0.3 s the cycle resets: bulletTimer restarts the interval and clearing
                // isAttackDone lets Attack fire again.
                if (tmr >= 0.3)
                {
                    tmr = 0f;
                    bulletTimer = 0f;
                    isAttackDone = false;
                }
            }
            else
            {
                anim.SetBool("Attacking", false);
                anim.SetBool("mAtt", false);
                isMAtt = false;
                lerp.enabled = true;
                tmr = 0;
                moveSpd = MaxSpeed;
            }
        }

        else
        {
            isRookieAttack = false;

            // Coordinates are compared as two-decimal strings, so the guard counts as home when
            // both round alike. Example: 1.234 and 1.229 both give "1.23".
            if (transform.position.x.ToString("f2") != Points[0].transform.position.x.ToString("f2")
                || transform.position.y.ToString("f2") != Points[0].transform.position.y.ToString("f2"))
            {
                peaceL = true;
                peaceD = false;
            }
            if (transform.position.x.ToString("f2") == Points[0].transform.position.x.ToString("f2")
                && transform.position.y.ToString("f2") == Points[0].transform.position.y.ToString("f2"))
            {
                EndOfAlert = false;
                peaceL = false;
                peaceD = true;
            }

            // Static EndOfAlert sends the guard to Points[0] by pathfinding. The home check above
            // clears it on arrival.
            if (EndOfAlert)
            {
                lerp.enabled = true;
                lerp.target = Points[0];
            }

            else
            {
                lerp.enabled = false;
                float wp = Vector2.Distance(transform.position, Points[_currentPoint].position);

                // An arrival stops the guard and advances the index, wrapping to 0. timer is not
                // reset here, so the stop lasts only what remains of the current 5 s cycle.
                if (wp <= Distance)
                {
                    moveSpd = 0f;
                    _currentPoint++;

                    if (_currentPoint == Points.Length)
                    {
                        _currentPoint = 0;
                    }
                }

                transform.position = Vector2.MoveTowards(transform.position, Points[_currentPoint].position, moveSpd * Time.deltaTime);

                delta2 = Points[_currentPoint].position.x - transform.position.x;

                if (delta2 > 0 && !isFacingRight)
                {
                    Flip();
                }

                else if (delta2 < 0 && isFacingRight)
                {
                    Flip();
                }

                timer += Time.deltaTime;


                if (timer >= 5f)
                {
                    timer = 0f;
                    moveSpd = normSpeed;
                }
            }

            if (transform.position.y != transform.position.z)
            {
                directionZ = transform.position;
                directionZ.z = transform.position.y;
                transform.position = directionZ;
            }
        }

        // Every branch that zeroes moveSpd also clears the Move animation flag.
        if (moveSpd != 0)
        {
            anim.SetBool("Move", true);
        }
        else
        {
            anim.SetBool("Move", false);
        }

        // Splits x into 3-unit screens that are compared with HeroBehaviorMGF.ggScreenNow before
        // shooting. For example, x = 6.0 gives screen 3. Screen 1 also needs y below 0.5, and x
        // exactly on a boundary such as 4.5 keeps the old value.
        if (transform.gameObject.transform.position.x < 1.5 && transform.gameObject.transform.position.y < 0.5)
        {
            rookieScreenNow = 1;
        }
        else if (transform.gameObject.transform.position.x > 1.5 && transform.gameObject.transform.position.x < 4.5)
        {
            rookieScreenNow = 2;
        }
        else if (transform.gameObject.transform.position.x > 4.5 && transform.gameObject.transform.position.x < 7.5)
        {
            rookieScreenNow = 3;
        }
        else if (transform.gameObject.transform.position.x > 7.5 && transform.gameObject.transform.position.x < 10.5)
        {
            rookieScreenNow = 4;
        }
        else if (transform.gameObject.transform.position.x > 10.5 && transform.gameObject.transform.position.x < 13.5)
        {
            rookieScreenNow = 5;
        }
        else if (transform.gameObject.transform.position.x > 13.5 && transform.gameObject.transform.position.x < 16.5)
        {
            rookieScreenNow = 6;
        }

    }

    /// <summary>
    /// Mirrors the sprite by negating local x scale, keeping the sprite in step with isFacingRight.
    /// </summary>
    private void Flip()
    {
        isFacingRight = !isFacingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    /// <summary>
    /// Ignores hits while defeated, invulnerable or reeling. Otherwise it removes exactly 1 health
    /// whatever damage is, stops horizontal velocity, starts blink and freeze, and puts all guards
    /// into chase.
    /// </summary>
    public void Damage(int damage)
    {
        if (!farted && !God && !damaging)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
            damaging = true;
            God = true;
            curHealth -= 1;
            attackMode = true;
            RookieWatchTrigger.watched = true;
        }
    }

    

    /// <summary>
    /// Fires at most one bullet per shot cycle. The velocity is the unit vector toward the player
    /// times bulletSpeed, so a player straight to the right gives (100, 0) at the default speed.
    /// </summary>
    public void Attack()
    {
        if (!isAttackDone)
        {
            Vector2 direction = targ.transform.position -transform.position;

            direction.Normalize();

            GameObject bulletGO = Instantiate(bullet, shootPoint.transform.position, shootPoint.transform.rotation);

            bulletGO.GetComponent<Rigidbody2D>().velocity = direction * bulletSpeed;
            sourceGunshot.PlayOneShot(audioGunshot[UnityEngine.Random.Range(0, audioGunshot.Length)]);
            isAttackDone = true;
        }
    }

    /// <summary>
    /// Each Linecast returns only the first hit on the Player or MGF_Blocks layers, so a block in
    /// front of the player hides them on that line. The static RayZapaleno ends up holding the last
    /// caller's result.
    /// </summary>
    public void Raycasting()
    {
        RayZapaleno = false;
        RayZapaleno2 = false;
        RaycastHit2D[] hit = new RaycastHit2D[3];

        hit[0] = Physics2D.Linecast(RayStart.position, RayEnd.position, LayerMask.GetMask("Player", "MGF_Blocks"));
        hit[1] = Physics2D.Linecast(RayStart1.position, RayEnd1.position, LayerMask.GetMask("Player", "MGF_Blocks"));
        hit[2] = Physics2D.Linecast(RayStart2.position, RayEnd2.position, LayerMask.GetMask("Player", "MGF_Blocks"));
        Debug.DrawLine(RayStart.position, RayEnd.position, Color.blue);
        Debug.DrawLine(RayStart1.position, RayEnd1.position, Color.blue);
        Debug.DrawLine(RayStart2.position, RayEnd2.position, Color.blue);

        for (int i = 0; i < 3; i++)
        {
            if (hit[i].collider != null)
            {
                if (hit[i].collider.tag == "PlayerRayCheck" || hit[i].collider.tag == "Player")
                {
                    RayZapaleno = true;
                    RayZapaleno2 = true;
                }
            }
        }
    }

    /// <summary>
    /// Called once, from the 7 s removal countdown just before Destroy.
    /// </summary>
    public void RookiesCount()
    {
        AlarmMGF.RookieCount--;
    }
}
