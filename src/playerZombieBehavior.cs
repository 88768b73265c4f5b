/*
 * Runs the player in the zombie scene: movement from the input axes, facing, shooting, taking
 * damage and dying. FixedUpdate does all movement and shooting, and it skips everything while
 * canMove is false, a flag the text box and messages set. Update only clamps health and calls Die
 * once health reaches zero. From then on Die is called every frame and, after one second, waits
 * for Fire to restart through ZombieMain2Pause. Shooting spends an energy value held in
 * fartUIXScale, kept between 0 and 1 and shown as the x scale of fartUI. overlapping sets z from
 * the position plus blinkFloat.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class playerZombieBehavior : MonoBehaviour
{

    public float maxSpeed = 5f;
    private Animator anim;
    private Animation anima;
    private bool isFacingRight = true;

    private Vector3 direction;
    private float tmr;
    /// <summary>
    /// Died is static, so other scripts can read it without a reference, and Start resets it on
    /// each scene load.
    /// </summary>
    public static bool Died;

    #region otherStory

    private float blinkTimer;
    public float blinkFloat;
    private float fireTmr;
    public float bullSpeed;

    private float fartUIXScale;
    private float fartEnergyTimer;
    /// <summary>
    /// fartAttack is both the energy cost of one shot and the level the energy must exceed before a
    /// shot is allowed.
    /// </summary>
    private float fartAttack = 0.08f;

    public RectTransform fartUI;
    #endregion

    private Rigidbody2D myRigidbody;

    public Image healthCounterImg;
    public Sprite[] HeartSprites;

    public Rigidbody2D bullet;
    public Transform gunPoint;

    public bool isAnimFireEnd;
    public bool canMove;
    public bool isDieAudioPlay;
    public bool isMyRestart;
    private bool isDamaged;
    private ZombieMain2Pause pause;
    public bool haveKey;
    public int curHealth;
    public int maxHealth;
    public AudioSource audioSource;
    public AudioClip dieAudio;
    public AudioClip damagedAudio;
    public AudioClip heroStep;
    public GameObject afterDieNotification;

    public float overlapScale = 0.58f;

    // Use this for initialization
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        Died = false;
        anim = GetComponent<Animator>();
        curHealth = maxHealth;
        pause = FindObjectOfType<ZombieMain2Pause>();
        fartUIXScale = 1;
        // Starting the timer at the current time makes energy regeneration begin on the first
        // physics step.
        fartEnergyTimer = Time.time;

    }

    // Update is called once per frame
    void Update()
    {
        
        if (curHealth > maxHealth)
        {
            curHealth = maxHealth;
        }
        // Nothing stops this branch from repeating, so Die runs every frame while health is zero
        // or below.
        if (curHealth <= 0)
        {
            Die();
        }
    }
    void FixedUpdate()
    {
        // While frozen, each physics step zeroes velocity and clears the Move and Attacking
        // animation flags.
        if (!canMove)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2();
            anim.SetBool("Move", false);
            anim.SetBool("Attacking", false);
            return;
        }
        if (!Died)
        {
            float h = Input.GetAxis("Horizontal");
            float v = Input.GetAxis("Vertical");
            if (h == 0 && v == 0)
            {
                anim.SetBool("Move", false);
            }
            else
            {
                anim.SetBool("Move", true);
            }

            // When both axes pass 0.3 in magnitude, the input counts as diagonal and the speed is
            // multiplied by 0.7071.
            if (((h > 0.3) && (v > 0.3)) || ((h < -0.3) && (v > 0.3)) || ((h < -0.3) && (v < -0.3)) || ((h > 0.3) && (v < -0.3)))
            {
                myRigidbody.velocity = new Vector2(v * maxSpeed * 0.7071f, myRigidbody.velocity.y);
                myRigidbody.velocity = new Vector2(h * maxSpeed * 0.7071f, myRigidbody.velocity.x);
            }
            else
            {
                myRigidbody.velocity = new Vector2(v * maxSpeed, myRigidbody.velocity.y);
                myRigidbody.velocity = new Vector2(h * maxSpeed, myRigidbody.velocity.x);
            }

            // For 1.5 s after a hit, blinkFloat toggles every 0.2 s: from 50, -50 + 50 gives 0,
            // and from 0 it gives 50. When tmr passes, it settles at 0.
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
            


            // Depth is recomputed on each step so the player sorts correctly while moving.
            overlapping();

            // Facing follows the sign of h, and h of 0 keeps the current facing.
            if (h > 0 && !isFacingRight)
            {
                Flip();
            }
            else if (h < 0 && isFacingRight)
            {
                Flip();
            }

            if (Input.GetButton("Fire") || Input.GetAxis("Fire") > 0.5f)
            {
                // A shot needs isAnimFireEnd to be false, energy above fartAttack, and 0.2 s since
                // the last shot.
                if (!isAnimFireEnd && fartUIXScale > fartAttack && fireTmr < Time.time)
                {
                    fire(); fireTmr = Time.time + 0.2f;
                }

            }
            // Energy regenerates every 0.1 s at a rate set by the time since the last shot: +0.04
            // after 3 s, +0.02 after 1.3 s, otherwise +0.01. From 0.2 with no shooting, the faster
            // rate alone needs 20 ticks, or 2 s, to reach 1.
            if (fartEnergyTimer < Time.time)
            {
                fartEnergyTimer = Time.time + 0.1f;
                if (fireTmr + 3 < Time.time)
                {
                    fartUIXScale += 0.04f;
                }
                else if (fireTmr + 1.3 < Time.time)
                {
                    fartUIXScale += 0.02f;
                }
                else
                {
                    fartUIXScale += 0.01f;
                }


            }


            // The clamp happens before fartUI is scaled, so the bar never shows below 0 or above
            // 1.
            if (fartUIXScale <= 0)
            {
                fartUIXScale = 0;
            }
            else if (fartUIXScale > 1)
            {
                fartUIXScale = 1;
            }
            fartUI.localScale = new Vector3(fartUIXScale, 1, 1);

            if (isAnimFireEnd)
            {
                anim.SetBool("Attacking", false);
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
    /// Only the first call plays the death sound and sets tmr one second ahead, because
    /// isDieAudioPlay guards it. Later calls keep the death animation and, once tmr passes, show
    /// the notification and check for restart.
    /// </summary>
    void Die()
    {
        blinkFloat = 0;
        overlapping();
        if (!isDieAudioPlay)
        {
            tmr = Time.time + 1;
            audioSource.PlayOneShot(dieAudio, 2.5f);
            isDieAudioPlay = true;
        }
        Died = true;
        anim.SetBool("Die", true);
        Destroy(GetComponent<Rigidbody2D>());
        if (Time.time > tmr)
        {
            DiePause();
            afterDieNotification.SetActive(true);
        }
    }
    /// <summary>
    /// Fire restarts the level, and isMyRestart chooses between the parameterised restart and the
    /// plain one.
    /// </summary>
    void DiePause()
    {
        if (Input.GetButtonDown("Fire"))
        {
            Debug.Log("Die Restart");
            if (isMyRestart)
            {
                pause.RestartWithParam("finalRestart");
            }
            else
            {
                pause.Restart();
            }
        }
    }
    /// <summary>
    /// Hits are ignored while the player is dead or still blinking, which gives 1.5 s without
    /// damage. Health can drop below 0, and Update then calls Die.
    /// </summary>
    public void Damage(int dmg)
    {
        if (!isDamaged && !Died)
        {
            
            isDamaged = true;
            blinkTimer = Time.time + 0.2f;
            blinkFloat = 50;
            tmr = Time.time + 1.5f;
            audioSource.PlayOneShot(damagedAudio, 3f);
            curHealth -= dmg;
            imgLifeSetter();
        }

    }
    /// <summary>
    /// Each shot spends fartAttack energy and spawns the bullet at gunPoint. Its horizontal force
    /// is +bullSpeed or -bullSpeed depending on facing.
    /// </summary>
    void fire()
    {
        fartUIXScale -= fartAttack;
        anim.SetBool("Attacking", true);
        isAnimFireEnd = false;
        Rigidbody2D bulletInstance = Instantiate(bullet, gunPoint.position, Quaternion.identity);
        if (isFacingRight)
        {

            bulletInstance.AddForce(new Vector2(bullSpeed, 0f));

        }
        else
        {
            bulletInstance.AddForce(new Vector2(-bullSpeed, 0f));
        }
        audioSource.Play();

    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag.Equals("NPC"))
        {
            try
            {
                // If the NPC has no zombieBehavior, the call throws and the empty catch ignores
                // it.
                coll.GetComponent<zombieBehavior>().attack();
            }
            catch (Exception e)
            {
            }
        }


    }
    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag.Equals("NPC"))
        {
            try
            {
                // On leaving, the zombie stops attacking and its pathing is re-enabled.
                coll.GetComponent<zombieBehavior>().attackExit();
                coll.GetComponent<AILerpZombie1>().canMove = true;
                coll.GetComponent<AILerpZombie1>().canSearch = true;
            }
            catch (Exception e)
            {
            }
        }
    }
    void playStepAudio()
    {
        audioSource.PlayOneShot(heroStep, 2.5f);
    }
    /// <summary>
    /// HeartSprites needs at least four entries. Health of 3 or more shows index 3, 2 and 1 show
    /// their own index, and 0 or below shows index 0.
    /// </summary>
    void imgLifeSetter()
    {
        if (curHealth >= 3)
        {
            healthCounterImg.sprite = HeartSprites[3];
        }
        else if (curHealth == 2)
        {
            healthCounterImg.sprite = HeartSprites[2];
        }
        else if (curHealth == 1)
        {
            healthCounterImg.sprite = HeartSprites[1];
        }
        else
        {
            healthCounterImg.sprite = HeartSprites[0];
        }
    }

    public void overlapping()
    {
        if (transform.position.y != transform.position.z)
        {
            // z = y - x * overlapScale + blinkFloat. At position (2, 1) with overlapScale 0.58 and
            // blinkFloat 0, z = 1 - 1.16 = -0.16.
            direction.z = transform.position.y - (transform.position.x * overlapScale) + blinkFloat;
            direction.y = transform.position.y;
            direction.x = transform.position.x;
            transform.position = direction;
        }
    }
}
