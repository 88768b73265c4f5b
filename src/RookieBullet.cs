/*
 * A projectile that is destroyed when it touches any non-trigger collider. If that collider is on
 * the object named "Solid Skunk1", it first sends "Damage" with dmg upwards.
 */
using UnityEngine;

public class RookieBullet : MonoBehaviour
{

    public HeroBehaviorMGF player;

    public int dmg = 1;

    void Start()
    {
        player = FindObjectOfType<HeroBehaviorMGF>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Trigger colliders are passed through.
        if (!col.isTrigger)
        {
            if (col.gameObject.name == "Solid Skunk1")
            {
                col.SendMessageUpwards("Damage", dmg);
            }
            Destroy(gameObject);
        }
    }
}
