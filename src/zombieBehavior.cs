/*
 * An enemy zombie. AILerpZombie1 handles its pathing, and this script switches that pathing on and
 * off through setMove, faces the player, and handles damage, attacks and death. Each frame Update
 * picks one case: a dead zombie holds its death animation, a waiting zombie or a frozen player
 * makes it stand still, and otherwise it chases with a 0.5 s stun after each hit. The player's
 * trigger handlers call attack and attackExit. Death adds to LevelDeadZombies and can unlock a
 * Steam achievement.
 */
using UnityEngine;
using Steamworks;

public class zombieBehavior : MonoBehaviour
{
    public int health = 3;
    public bool isFacingRight = true;

    private playerZombieBehavior player;
    private float delta;

    private bool isDamaged;
    private float damageTmr;
    private float attackTmr;
    public Animator anim;
    public bool isWaiting;
    public bool isDie;
    public bool isAttacking;
    private bool wasDamage;
    AILerpZombie1 lerpScript;
    Collider2D[] colliders;

    private AudioSource audioSource;
    public AudioClip dieAudio, attackAudio, damagedAudio, stepAudio;

    // Use this for initialization
    void Start()
    {
        colliders = GetComponents<Collider2D>();
        lerpScript = GetComponent<AILerpZombie1>();
        anim = GetComponent<Animator>();
        player = FindObjectOfType<playerZombieBehavior>();
        // A waiting zombie stands still until zombieWakeUp runs or it takes a hit.
        if (isWaiting)
        {
            setMove(false);
        }
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0)
        {
            // die runs only once because it sets isDie, and later frames only hold the animation
            // flags.
            if (isDie)
            {
                anim.SetBool("Damage", true);
                anim.SetBool("Die", true);
            }
            else
            {
                die();
            }
        }
        else if (!player.canMove || isWaiting)
        {
            setMove(false);
            anim.SetBool("Move", false);
        }
        else
        {
            if (!isDamaged && !isAttacking)
            {
                setMove(true);
            }
            if (isDamaged)
            {
                // The stun lasts 0.5 s, and damage ignores further hits until it ends.
                if (damageTmr + 0.5f <= Time.time)
                {
                    damageTmr = 0;
                    isDamaged = false;
                    setMove(true);
                    anim.SetBool("Damage", false);
                }
            }

            delta = player.transform.position.x - transform.position.x;
            if (delta > 0 && !isFacingRight)
            {
                Flip();
            }
            else if (delta < 0 && isFacingRight)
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
    public void damage()
    {
        if (!isDamaged)
        {
            audioSource.PlayOneShot(damagedAudio);
            // With the default health of 3, the third hit leaves 0 and the next Update calls die.
            health--;
            setMove(false);
            isDamaged = true;
            damageTmr = Time.time;
            anim.SetBool("Damage", true);
            isWaiting = false;
        }
        
    }
    public void die()
    {
        PlayerPrefs.SetInt("LevelDeadZombies", PlayerPrefs.GetInt("LevelDeadZombies") + 1);
        // The check uses the total across levels, so 45 earlier kills plus 5 on this level makes
        // 50 and passes. Each later death calls SetAchievement again.
        if (PlayerPrefs.GetInt("DeadZombies") + PlayerPrefs.GetInt("LevelDeadZombies") > 49)
        {
            SteamUserStats.SetAchievement("ACH_ZOMBIE_50");
            SteamUserStats.StoreStats();
        }

        audioSource.PlayOneShot(dieAudio);
        anim.SetBool("Damage", true);
        anim.SetBool("Die", true);
        isDie = true;
        // Removing the pathing script and every collider stops movement, hits and triggers, while
        // Update keeps running the death branch.
        Destroy(lerpScript);

        for (int i = 0; i < colliders.Length; i++)
        {
            Destroy(colliders[i]);
        }
        
    }
    public void attack()
    {
        anim.SetBool("Attacking", true);
        setMove(false);
        isAttacking = true;
    }
    void damagePlayer()
    {
        player.Damage(1);
    }
    void playAttackSound()
    {
        audioSource.PlayOneShot(attackAudio, 1.5f);
    }
    public void attackExit()
    {
        isAttacking = false;
        anim.SetBool("Attacking", false);
        wasDamage = false;
        setMove(true);
    }
    public void zombieWakeUp()
    {
        isWaiting = false;
        setMove(true);
    }
    void step()
    {
        audioSource.PlayOneShot(stepAudio, 0.8f);
    }
    void destroy()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// canMove and canSearch are always switched together with the Move animation flag.
    /// </summary>
    private void setMove(bool move)
    {
        lerpScript.canMove = move;
        lerpScript.canSearch = move;
        anim.SetBool("Move", move);
    }
}
