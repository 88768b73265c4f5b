/*
 * Drives a walking enemy: on start it is pushed horizontally toward the object tagged "Pharos",
 * and once it touches or is hit by the hero it chases the hero until health runs out, the hero
 * dies, or its target stops being the player. Update does nothing unless isAttack is set. Damage
 * starts a 1.5 s stun and a 2.5 s invulnerable window in which blinkFloat toggles. overlapping
 * keeps z equal to y plus that offset. At zero health it records a saved counter, waits 1.5 s and
 * walks off away from the Pharos for good.
 */
using UnityEngine;

public class FitmanBeh : MonoBehaviour
{
    public Transform targ;
    public float moveSpd;
    private float thisDist;
    private HeroBehavior player;
    private Vector2 direction;
    private AudioSource audioSource;
    public AudioClip attackSound;
    public AudioClip hurtSound;
    public AudioClip dieSound;
    private float tmr;
    private float tmrDamage;
    private float blinkTimer;
    private float tmrFartIdle;
    private float blinkFloat;
    /// <summary>
    /// Chase stops and the attack animation runs once the hero is closer than this distance.
    /// </summary>
    private float maxDist = 0.15f;
    private bool isWalkAway;
    private bool isGod;
    private bool alive = true;
    public bool isAttack;
    private int curHealth;
    public int maxHealth;
    public bool isFacingRight;
    private Animator anim;
    private Rigidbody2D rigid;
    private float delta;
    public Transform pharos;
    public float maxSpeed;
    private bool isDamage;
    private Collider2D myColl;

    void Start()
    {
        myColl = GetComponent<Collider2D>();
        // Starts as a trigger so the hero passes through until contact makes the collider solid.
        myColl.isTrigger = true;
        audioSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        player = FindObjectOfType<HeroBehavior>();
        if (player != null)
        {
            targ = player.transform;
        }
        curHealth = maxHealth;
        // Needs an object tagged "Pharos" in the scene; without one, reading transform throws.
        pharos = GameObject.FindGameObjectWithTag("Pharos").transform;
        rigid = GetComponent<Rigidbody2D>();
        impulseMove();
        overlapping();
    }

    void Update()
    {
        if (isAttack)
        {
            // Hero died: restore trigger mode, push back toward the Pharos and clear isAttack, so
            // Update idles until the next trigger contact.
            if (player.isDied && isAttack)
            {
                myColl.isTrigger = true;
                anim.SetBool("Attacking", false);
                impulseMove();
                isAttack = false;
                blinkFloat = 0;
                overlapping();
                return;
            }
            if (curHealth <= 0)
            {
                // alive makes the death sound, the trigger reset and the NumFitman increment
                // happen only once.
                if (alive)
                {
                    myColl.isTrigger = true;
                    audioSource.PlayOneShot(dieSound, 2f);
                    PlayerPrefs.SetInt("NumFitman", PlayerPrefs.GetInt("NumFitman") + 1);
                    alive = false;
                    anim.SetBool("Farted", true);
                    // Sign is taken relative to the Pharos, so the later walk goes away from it;
                    // e.g. x 3 vs Pharos 1 gives delta 2 and velocity +moveSpd.
                    delta = transform.position.x - pharos.transform.position.x;
                }
                tmrFartIdle += Time.deltaTime;
                if (tmrFartIdle > 1.5)
                {
                    anim.SetBool("FartedWalk", true);
                    fullFlip();
                    if (delta > 0)
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(moveSpd, 0);
                    }
                    else
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(-moveSpd, 0);
                    }
                }
                return;
            }
            if (isGod)
            {
                // Damage sets tmrDamage to hit time + 1.5, so invulnerability ends 2.5 s after the
                // hit.
                if (tmrDamage + 1 < Time.time)
                {
                    tmrDamage = 0;
                    blinkFloat = 0;
                    isGod = false;
                }
                else if (blinkTimer < Time.time)
                {
                    blinkTimer = Time.time + 0.2f;
                    // Toggles 50 → 0 → 50 every 0.2 s, which overlapping turns into alternating z
                    // offsets.
                    blinkFloat = -blinkFloat + 50f;
                }
                // Stunned for the first 1.5 s after a hit: no chasing, only depth updates.
                if (isDamage)
                {
                    overlapping();
                    isGod = true;
                    if (tmrDamage < Time.time)
                    {
                        isDamage = false;
                    }
                    return;
                }
            }
            if (isAttack && targ.CompareTag("Player"))
            {
                anim.SetBool("Move", true);
                delta = targ.position.x - transform.position.x;
                fullFlip();
                thisDist = Vector2.Distance(targ.transform.position, this.transform.position);
                if (thisDist >= maxDist)
                {
                    direction = (targ.transform.position - transform.position);
                    direction.Normalize();
                    transform.Translate(direction * maxSpeed * Time.deltaTime);
                    anim.SetBool("Attacking", false);
                }
                else
                {
                    anim.SetBool("Attacking", true);
                    rigid.velocity = new Vector2(0, 0);
                }
            }
            else
            {
                // isWalkAway limits this to a single impulse; Damage clears it to allow another.
                if (!isWalkAway)
                {
                    impulseMove();
                    isWalkAway = true;
                }
            }
            overlapping();
        }
    }
    private void overlapping()
    {
        // z tracks y so lower objects sort in front; blinkFloat adds the blink offset.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y + blinkFloat);
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        // No return here, so a Player check still runs on the destroyed object this call.
        if (coll.tag == "NPCDestroy")
            Destroy(gameObject);
        if (coll.tag == "Player")
        {
            // Dead enemies ignore the hero.
            if (alive)
            {
                isAttack = true;
                myColl.isTrigger = false;
            }
        }
    }
    void fullFlip()
    {
        if (delta < 0 && isFacingRight)
        {
            Flip();
        }
        else
        {
            if (delta > 0 && !isFacingRight)
            {
                Flip();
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
    /// Ignored while invulnerable, so hits within 2.5 s of the last accepted one do nothing.
    /// </summary>
    public void Damage(int damage)
    {
        if (!isGod)
        {
            isWalkAway = false;
            audioSource.PlayOneShot(hurtSound, 2f);
            isAttack = true;
            myColl.isTrigger = false;
            rigid.velocity = new Vector2(0, 0);
            isGod = true;
            isDamage = true;
            blinkTimer = Time.time + 0.2f;
            // No clamp; health can go below zero, which Update treats the same as zero.
            curHealth -= damage;
            tmrDamage = Time.time + 1.5f;
            blinkFloat = 50;
            anim.SetBool("Move", false);
            anim.SetBool("Attacking", false);
        }
    }
    /// <summary>
    /// Faces and pushes toward the Pharos with 90% of moveSpd as a one-off impulse; ongoing
    /// velocity is left to the physics body.
    /// </summary>
    public void impulseMove()
    {
        delta = pharos.position.x - transform.position.x;
        anim.SetBool("Move", true);
        if (delta > 0 && !isFacingRight)
        {
            Flip();
        }
        else
        {
            if (delta < 0 && isFacingRight)
            {
                Flip();
            }
        }
        if (delta > 0)
        {
            rigid.AddForce(new Vector2(moveSpd * 0.9f, 0), ForceMode2D.Impulse);
        }
        else
        {
            rigid.AddForce(new Vector2(-moveSpd * 0.9f, 0), ForceMode2D.Impulse);
        }
    }
    public void playAttackSound()
    {
        audioSource.PlayOneShot(attackSound, 2f);
    }
    public void playStepSound()
    {
        audioSource.Play();
    }
    /// <summary>
    /// Always deals exactly 1 damage to the hero found in Start.
    /// </summary>
    public void addDamage()
    {
        player.Damage(1);
    }
}
