/*
 * Runs a button-mashing start. Each Fire press adds 5 to a static meter that drains by 1 every 0.1
 * s, and fartUI is scaled to a tenth of the meter, so 100 gives width 10. At 100 the wall is
 * destroyed, animK opens, and the hero rises with growing speed until y 2.5, which loads the Fly
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HeroStartFly : MonoBehaviour
{

    private Animator anim;
    public Animator animK;
    private Vector2 direction;
    public float maxSpeed;
    public GameObject Wall;
    public GameObject Texts;

    public static int curHealth;
    public static int maxHealth;
    public Transform fartUI;
    float tmr;

    void Start()
    {
        maxHealth = 100;
        curHealth = 0;
        anim = GetComponent<Animator>();
        direction.y = 1;
    }

    void Update()
    {

        fartUI.localScale = new Vector3((HeroStartFly.curHealth * 1f / 10f), 1f, 1f);

        anim.SetBool("Fly", true);

        tmr += Time.deltaTime;
        if (curHealth >= maxHealth)
        {
            transform.Translate(direction * maxSpeed * Time.deltaTime);
            Texts.SetActive(false);
            curHealth = maxHealth;
            animK.SetBool("opened", true);
            Destroy(Wall);
            maxSpeed += Time.deltaTime / 2;

            if (transform.position.y >= 2.5)
            {
                SceneManager.LoadScene("Fly");
            }
        }
        else
        {
            if (tmr >= 0.1f)
            {
                if (curHealth > 0)
                {
                    curHealth -= 1;
                    tmr = 0f;
                }
            }
        }

        if (Input.GetButtonDown("Fire"))
        {
            // A press at 98 gives 103; the full-meter branch clamps it to 100 on the next frame.
            if (curHealth != maxHealth && !ZombieMain2Pause.isPause)
            {
                curHealth += 5;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject == Wall)
        {
            maxSpeed = 0f;
        }
    }

    
}
