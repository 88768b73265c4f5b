/*
 * Moves a wall projectile: hitting the Player calls Damage(1) and destroys it at once, while
 * touching a Finish-tagged collider makes it stop, shrink to nothing over one second, then be
 * destroyed.
 */
using UnityEngine;

public class HellWall : MonoBehaviour {
    playerZombieBehavior player;
    private bool wasDestroed;
    private float tmr;
    private float xFloat, yFloat;

    // Use this for initialization
    void Start()
    {
        player = FindObjectOfType<playerZombieBehavior>();
        yFloat = this.transform.position.y;
    }  

    void Update()
    {
        if (wasDestroed && tmr < Time.time)
        {
            Destroy(gameObject);
        }
    }
    void LateUpdate()
    {
        // y stays at its starting value and z is y minus 0.58 times x, e.g. y 2 and x 10 give z
        // -3.8.
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, yFloat, yFloat - gameObject.transform.position.x*0.58f);
        if (wasDestroed)
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            // Scale falls from 1 to 0 as the one-second timer runs out.
            gameObject.transform.localScale = new Vector3(tmr - Time.time, tmr - Time.time, gameObject.transform.position.z);
            if (tmr < Time.time)
            {
                Destroy(gameObject);
            }
        }
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag.Equals("Player"))
        {
            player.Damage(1);
            Destroy(gameObject);
        }
        else
        {
            if (coll.tag.Equals("Finish"))
            {
                wasDestroed = true;
                tmr = Time.time + 1f;
                // Removing the collider stops further trigger hits while it shrinks.
                Destroy(this.GetComponent<Collider2D>());
            }                
        }
    }
}
