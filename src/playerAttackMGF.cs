using UnityEngine;

/// <summary>
/// The hero's fart in Mission Gone Serious: Fire starts it while the hero can act; attacking holds
/// the hero still while it lasts, and each guard within reach takes one hit.
/// </summary>
public class playerAttackMGF : MonoBehaviour
{
    public bool attacking;
    public float attackTime = 0.5f;
    public float reach = 0.3f;

    private float tmr;
    private HeroBehaviorMGF hero;
    private Animator anim;

    void Start()
    {
        hero = GetComponent<HeroBehaviorMGF>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (attacking)
        {
            // HeroBehaviorMGF moves the hero at maxSpeed, so 0 holds it still.
            hero.maxSpeed = 0f;
            tmr += Time.deltaTime;
            if (tmr >= attackTime)
            {
                attacking = false;
                anim.SetBool("Attack", false);
            }
        }
        else if (Input.GetButtonDown("Fire") && Time.timeScale > 0 && !HeroBehaviorMGF.GGdied
            && !HeroBehaviorMGF.OnPause && !HeroBehaviorMGF.OnPause2 && !BossFightArea.isPaused)
        {
            attacking = true;
            tmr = 0f;
            hero.maxSpeed = 0f;
            anim.SetBool("Attack", true);
            foreach (RookieBehavior rookie in FindObjectsOfType<RookieBehavior>())
            {
                if (Vector2.Distance(rookie.transform.position, transform.position) <= reach)
                {
                    rookie.Damage(1);
                }
            }
        }
    }
}
