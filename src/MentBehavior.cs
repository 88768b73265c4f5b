/*
 * Controls a guard enemy. While the shared static isAlarm is off, it patrols between random Points
 * and waits 3 s at each. Once any guard raises the alarm, every guard chases the HeroBehavior,
 * attacks within 0.15 units, and stands still during the hero's fly attack. Hits cause a stun and
 * an invulnerable blinking window. At zero health the guard counts its death in PlayerPrefs, walks
 * away from the Pharos object, and is destroyed on touching an NPCDestroy trigger. PoliceCount
 * rises in Awake and falls only on that destruction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MentBehavior : MonoBehaviour
{
    public Transform targ;
    public float moveSpd;
    private float maxDist, thisDist;
    private HeroBehavior player;
    private Rigidbody2D rigid;
    private Vector2 direction;
    public static int PoliceCount;
    private bool isAlive = true;

    private AudioSource audioSource;
    public AudioClip attackSound, hurtSound, dieSound, alarmSound;


    public static bool isAlarm = false;
    float tmr, tmrDamage, blinkTimer, tmrFartIdle;
    float blinkFloat;
    private bool isGod;
    public bool isFacingRight;
    public int curHealth, maxHealth;

    Animator anim;
    float delta;
    public Transform pharos;
    public float maxSpeed;

    private bool isDamage;

    public GameObject trigger;



    public Transform[] Points; 

    public float normSpeed; 

    public float Distance; 

    private int _currentPoint; 

    private float timer;


    void Awake()
    {
        PoliceCount++;
    }

    void Start()
    {
        // A guard created after the alarm has been raised starts with its trigger hidden.
        if (isAlarm) {
            trigger.SetActive(false);
        }
        audioSource = GetComponent<AudioSource>();
        pharos = GameObject.FindGameObjectWithTag("Pharos").transform;
        rigid = GetComponent<Rigidbody2D>();
        curHealth = maxHealth;
        tmr = 0f;
        maxDist = 0.15f;
        player = Object.FindObjectOfType<HeroBehavior>();
        targ = player.transform;
        anim = GetComponent<Animator>();

        // The first target is chosen at random; timer starts at 0, so patrolling begins at once.
        _currentPoint = Random.Range(0, Points.Length);

    }

    void Update()
    {

        // The one-time death steps are guarded by isAlive: the collider becomes a trigger, NumMent
        // is incremented, and the guard's side of the Pharos is stored in delta. Starting 1.5 s
        // later, the guard walks at 0.55 away from the Pharos on every frame; a positive delta,
        // meaning it is to the Pharos's right, moves it right.
        if (curHealth <= 0) {
            if (isAlive) {
                GetComponent<Collider2D>().isTrigger = true;
                audioSource.PlayOneShot(dieSound, 2);
                PlayerPrefs.SetInt("NumMent", PlayerPrefs.GetInt("NumMent") + 1);
                isAlive = false;
                this.anim.SetBool("Farted", true);
                moveSpd = 0.55f;
                delta = this.transform.position.x - pharos.transform.position.x;
                destroyTrigger();
            }



            tmrFartIdle += Time.deltaTime;

            if (tmrFartIdle >1.5)
            {
                anim.SetBool("FartedWalk", true);
                fullFlip();
                if (delta > 0)
                {
                    this.rigid.velocity = new Vector2(moveSpd, 0);
                }
                else
                {
                    this.rigid.velocity = new Vector2(-moveSpd, 0);
                }
            }

            return;
        }

        if (isGod==true)
        {
            // tmrDamage holds the hit time plus 1.5 s, so invulnerability ends 2.5 s after the
            // hit. blinkFloat alternates every 0.2 s: 50 becomes 0 and 0 becomes 50.
            if (tmrDamage + 1 < Time.time)
            {
                tmrDamage = 0;
                blinkFloat = 0;
                isGod = false;
            }
            else
            {
                if (blinkTimer < Time.time)
                {
                    blinkTimer = Time.time + .2f;
                    blinkFloat = -blinkFloat + 50f;
                }
            }
            // The stun lasts until tmrDamage, 1.5 s after the hit. Until then movement is skipped,
            // but z is still updated for the blink.
            if (isDamage == true)
            {
                overlapping();
                isGod = true;
                if (tmrDamage < Time.time)
                {
                    isDamage = false;
                    this.anim.SetBool("Damage", false);
                }
                return;
            }
        }

        if (isAlarm==false)
        {
            this.anim.SetBool("Attacking", false);

            if (trigger!=null)
                trigger.SetActive(true);

            float dist = Vector2.Distance(this.transform.position, Points[_currentPoint].position); 


            // On reaching the point a new random one is picked, possibly the same one, and moveSpd
            // stays 0 until the 3 s wait ends.
            if (dist <= Distance) 
            {
                this.anim.SetBool("Move", false);
                moveSpd = 0f;
                _currentPoint = Random.Range(0, Points.Length); 
                timer = Time.time + 3f; 
            }

            transform.position = Vector2.MoveTowards(this.transform.position, Points[_currentPoint].position, moveSpd * Time.deltaTime);

            delta = Points[_currentPoint].position.x - this.transform.position.x;
            fullFlip();

            if (timer < Time.time)
            {
                moveSpd = normSpeed;
                this.anim.SetBool("Move", true);
            }
        }
        else if (player.isFlyAttack == false)
        {
            this.anim.SetBool("Move", true);
            delta = targ.position.x - this.transform.position.x;
            fullFlip();
            thisDist = Vector2.Distance(targ.transform.position, this.transform.position);
            // Chases at maxSpeed until within 0.15 units, then stops and plays the attack
            // animation.
            if (thisDist >= maxDist)
            {
                direction = targ.transform.position - this.transform.position;
                direction.Normalize();

                transform.Translate(direction * maxSpeed * Time.deltaTime);

                this.anim.SetBool("Attacking", false);
            }
            else
            {
                this.anim.SetBool("Attacking", true);
                this.rigid.velocity = new Vector2(0, 0);
            }
        }
        else
        {
            this.anim.SetBool("Attacking", false);
            this.anim.SetBool("Move", false);
        }





        overlapping();

    }

    /// <summary>
    /// z follows y plus the blink offset, so a hit guard's z jumps up by 50 and back while
    /// blinking.
    /// </summary>
    void overlapping()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, (transform.position.y + blinkFloat));
    }

    /// <summary>
    /// Only a dead guard is removed here, and only then is PoliceCount decremented.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "NPCDestroy" && isAlive == false)
        {
            Destroy(gameObject);
            PoliceCount--;
        }
    }

    void fullFlip() {
        if (delta < 0 && isFacingRight)
            Flip();
        else if (delta > 0 && isFacingRight == false)
            Flip();
    }

    void Flip()
    {

        isFacingRight = !isFacingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }


    void destroyTrigger() {
        if (trigger != null)
            trigger.SetActive(false);


    }



    /// <summary>
    /// Ignored while invulnerable. A first hit while the player is tagged Player raises the alarm
    /// for every guard. Health may drop below zero, which Update treats as death.
    /// </summary>
    public void Damage(int damage)
    {
        if (!isGod)
        {
            if (isAlarm == false && player.CompareTag("Player"))
                turnOnAlarm();

            audioSource.PlayOneShot(hurtSound, 2);
            this.anim.SetBool("Damage", true);
            this.rigid.velocity = new Vector2(0, 0);
            isGod = true;
            isDamage = true;
            blinkTimer = Time.time + .2f;
            curHealth -= damage;
            tmrDamage = Time.time + 1.5f;
            blinkFloat = 50f;
            
        }
    }

    /// <summary>
    /// Also sets MainGameScore.sneakFactor to 1 and hides this guard's trigger.
    /// </summary>
    public void turnOnAlarm() {
        isAlarm = true;
        audioSource.PlayOneShot(alarmSound);
        MainGameScore.sneakFactor = 1;
        destroyTrigger();
    }
    

    public void playAttackSound()
    {
        audioSource.PlayOneShot(attackSound, 2);
    }

    public void playStepSound()
    {
        audioSource.Play();
    }



    /// <summary>
    /// Deals 1 damage to the hero through HeroBehavior.Damage.
    /// </summary>
    public void addDamage()
    {
        player.Damage(1);
    }
}
