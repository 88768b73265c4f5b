/*
 * Player projectile that spins until it touches a collider. It then stops, plays its Destroy
 * animation and removes itself 0.3 s later. In any case it is destroyed 2 s after spawning.
 */
using System;
using UnityEngine;

public class playerZombieBullet : MonoBehaviour
{

    private Animator anim;
    private Rigidbody2D rigid;
    private float rotatingAngle;
    private bool isCollision;
    private float tmr;

    #region otherScript
    private float triggerEnterTmr;
    #endregion
    // Use this for initialization
    void Start()
    {
        triggerEnterTmr = Time.time;
        Destroy(gameObject, 2f);
        anim = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody2D>();




    }

    // Update is called once per frame
    void Update()
    {
        if (isCollision)
        {
            if (tmr + 0.3f <= Time.time)
            {
                Destroy(gameObject);
            }
            return;
        }
        // Each frame adds 19 degrees, so how fast it spins depends on the frame rate.
        rigid.MoveRotation(rotatingAngle += 19f);

    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        // Colliders tagged Snake are passed through without effect.
        if (!coll.tag.Equals("Snake"))
        {
            if (coll.tag.Equals("NPC"))
            {
                try
                {
                    coll.GetComponent<zombieBehavior>().damage();
                }
                catch (Exception e)
                {
                    // When the NPC has no zombieBehavior, the first call throws, so the boss
                    // component is tried next.
                    try
                    {
                        coll.GetComponent<ZombieBossScript>().damage();
                    }
                    catch (Exception b) { }
                }
            }

            try
            {
                rigid.velocity = new Vector2(0f, 0f);
                anim.SetBool("Destroy", true);
                // Removing the collider stops further hits while the destroy animation plays.
                Destroy(gameObject.GetComponent<Collider2D>());
                tmr = Time.time;
                isCollision = true;
                rigid.MoveRotation(0);
            }
            catch (Exception e) { Destroy(gameObject); }
        }
             
       
    }



}
