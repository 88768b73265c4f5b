/*
 * Reads the horizontal and vertical axes each physics step, writes them into the Rigidbody2D
 * velocity and flips the sprite to face the horizontal input. Several blocks write the shared
 * maxSpeed in order: the attack cooldown, the MGF_PRE_LADDER climb check, then the MGF_LADDER talk
 * and climb checks. The last block that matches wins, and because velocity is set earlier in the
 * step, that speed is used on the next step. Ladder and talk state comes from static flags on
 * other classes, and the animator booleans mirror those flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Player movement, facing, attack slowdown and ladder handling across the ladder scenes.
/// </summary>
public class SSBeh_new : MonoBehaviour {

    public float maxSpeed = 5f;
    private float normSpeed = 1f;
    private bool isFacingRight = true;

    private Animator anim;

    private Vector3 direction;
    public bool attacking;
    private float attackTimer;
    private float attackCd = 0.9f;
    public int curHealth = 12;
    public int maxHealth = 12;

    public AudioClip[] FartsSounds;
    public AudioSource audioSource;
    Rigidbody2D myRigidbody;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        curHealth = maxHealth;
        myRigidbody = GetComponent<Rigidbody2D>();
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        // curHealth is public, so other code may raise it; it is capped before it is used each
        // step.
        if (curHealth > maxHealth)
        {
            curHealth = maxHealth;
        }
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        
        // In MGF_LADDER the ladder booleans below drive the animation instead of Move.
        if (SceneManager.GetActiveScene().name != "MGF_LADDER")
        {
            // Move turns off only when both axes read exactly 0, so any small stick input still
            // counts as moving.
            if (moveHorizontal == 0 & moveVertical == 0)
            {
                anim.SetBool("Move", false);

            }
            else
            {
                anim.SetBool("Move", true);
            }
        }


        // On diagonals each axis is scaled by 0.7071, about 1/√2, so diagonal speed matches
        // straight speed.
        if ((moveHorizontal > 0.3f && moveVertical > 0.3f) || (moveHorizontal < -0.3f && moveVertical > 0.3f) || (moveHorizontal < -0.3f && moveVertical < -0.3f) || (moveHorizontal > 0.3f && moveVertical < -0.3f))
        {            
            // The second assignment overwrites the first, so the final velocity is
            // (moveHorizontal·speed, previous x velocity).
            myRigidbody.velocity = new Vector2(moveVertical * maxSpeed * 0.7071f, myRigidbody.velocity.y);
            myRigidbody.velocity = new Vector2(moveHorizontal * maxSpeed * 0.7071f, myRigidbody.velocity.x);
        }
        else
        {
            // The first write stores the vertical value in x, and the second write moves that x
            // into y. With moveHorizontal 0.2, moveVertical -1 and maxSpeed 5, the first write
            // gives (-5, y) and the second gives (1, -5).
            myRigidbody.velocity = new Vector2(moveVertical * maxSpeed, myRigidbody.velocity.y);
            myRigidbody.velocity = new Vector2(moveHorizontal * maxSpeed, myRigidbody.velocity.x);
        }
        
        if(attacking)
        {
             if(moveHorizontal > 0 && !isFacingRight)
            {
                Flip();
            }
            else if(moveHorizontal < 0 && isFacingRight)
            {
                Flip();
            }
        }
         


        if (attacking)
        {
            // While the attack cooldown runs speed is 0; afterwards it is normSpeed, 1, not the
            // starting 5.
            if (attackTimer > 0)
            {
                attackTimer -= Time.deltaTime;
                maxSpeed = 0;
            }
            else
            {
                attacking = false;  
              
                maxSpeed = normSpeed;
            }
        }

            

        // Written after the cooldown block, so the animator sees attacking cleared in the same
        // step the timer runs out.
        anim.SetBool("Attacking", attacking);

        if (moveHorizontal > 0 && !isFacingRight)
        {
            Flip();
        }
        else if (moveHorizontal < 0 && isFacingRight)
        {
            Flip();
        }

        if(SceneManager.GetActiveScene().name == "MGF_PRE_LADDER")
        {
            if(ActionAreaLadder.climbing)
            {
                // While climbing, x is pinned to the ladder position and horizontal velocity is
                // zeroed below.
                transform.position = new Vector3(-0.805f, transform.position.y, transform.position.z);
                anim.SetBool("ladder", true);                
                if (moveVertical != 0)
                {                    
                    // This block never sets climb_up back to false, so it stays true once the
                    // player starts moving on the ladder.
                    anim.SetBool("climb_up", true);
                    anim.SetBool("ladder_idle", false);
                }
                else
                {
                    anim.SetBool("ladder_idle", true);
                }
                GetComponent<Rigidbody2D>().velocity = new Vector2(moveHorizontal * 0f, GetComponent<Rigidbody2D>().velocity.y);
            }

            if (!ActionAreaLadder.climbing)
            {
                anim.SetBool("ladder", false);
                // Runs after the attack block, so in this scene it replaces the 0 set during the
                // cooldown with 1 whenever the player is not climbing.
                maxSpeed = normSpeed;
            }
        }

        // In MGF_LADDER speed is 0 during talk and 0.15 otherwise, unless the later block resets
        // it to normSpeed.
        if (SceneManager.GetActiveScene().name == "MGF_LADDER")
        {
            if(EventTrigger.isTalk)
            {
                maxSpeed = 0;
            }
            if(!EventTrigger.isTalk)
            {
                maxSpeed = 0.15f;
            }

            // During the boss talk the player is held in the ladder idle pose.
            if (EventTrigger.MantisTalk && EventTrigger.isTalk)
            {
                anim.SetBool("ladder", true);
                anim.SetBool("climb_up", false);
                anim.SetBool("ladder_idle", true);               
            }

            // Applies only before anim_talking_mantis.TalkOver and outside talk. After TalkOver
            // neither this block nor the next one runs, so speed stays at the value set above.
            if (ActionAreaLadder2.climbing && !anim_talking_mantis.TalkOver && !EventTrigger.isTalk)
            {                
                anim.SetBool("ladder", true);                
                anim.SetBool("climb_up", true);
                if (moveVertical != 0)
                {
                    anim.SetBool("ladder_idle", false);
                }
                else
                {
                    anim.SetBool("ladder_idle", true);
                }
                GetComponent<Rigidbody2D>().velocity = new Vector2(moveHorizontal * 0f, GetComponent<Rigidbody2D>().velocity.y);
            }

            // Overrides the 0.15 set above with normSpeed 1 while the player is off the ladder and
            // no boss talk has begun.
            if (!ActionAreaLadder2.climbing && !anim_talking_mantis.TalkOver && !EventTrigger.MantisTalk)
            {                
                anim.SetBool("ladder", false);
                maxSpeed = normSpeed;
            }
        }
    }

    /// <summary>
    /// Negating localScale.x mirrors the object and its children. isFacingRight must flip with it
    /// so the facing checks keep matching the sprite.
    /// </summary>
    private void Flip()
    {
        isFacingRight = !isFacingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }   
}
