using UnityEngine;

/// <summary>
/// The hero's fart in the Fartification stage: Fire starts it, the attack trigger's collider is on
/// while it lasts, and its hits go to the multi-hit bonus when it ends.
/// </summary>
public class playerAttack : MonoBehaviour
{
    public bool isAttack;
    public bool isWeakFart;
    public float attackTime = 0.5f;

    float attackEnd;
    HeroBehavior hero;
    Animator anim;
    Collider2D attackCollider;
    MainGameScore score;

    void Start()
    {
        hero = GetComponent<HeroBehavior>();
        anim = GetComponent<Animator>();
        attackCollider = GetComponentInChildren<attackTrigger>().GetComponent<Collider2D>();
        attackCollider.enabled = false;
        score = FindObjectOfType<MainGameScore>();
    }

    void Update()
    {
        if (isAttack)
        {
            if (attackEnd < Time.time)
            {
                // Hits counted during this fart give the multi-hit bonus.
                score.fartCountSum();
                resetAttack();
            }
        }
        else if (Input.GetButtonDown("Fire") && !hero.isDied && !hero.isNotEnable && !hero.isFlyAttack && !ZombieMain2Pause.isPause)
        {
            isAttack = true;
            hero.myRigidbody.velocity = Vector2.zero;
            attackEnd = Time.time + attackTime;
            MainGameScore.fartCount = 0;
            // A weak fart hits nobody.
            attackCollider.enabled = !isWeakFart;
            anim.SetBool("Attack", true);
        }
    }

    public void resetAttack()
    {
        isAttack = false;
        attackCollider.enabled = false;
        MainGameScore.fartCount = 0;
        anim.SetBool("Attack", false);
    }
}
