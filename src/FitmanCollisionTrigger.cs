/*
 * Switches the parent FitmanBeh to attack, makes fitColl solid, then destroys itself on its first
 * collision with a Player-tagged object.
 */
using UnityEngine;

public class FitmanCollisionTrigger : MonoBehaviour
{
    public FitmanBeh fitman;
    public Collider2D fitColl;
    // Use this for initialization
    void Start()
    {
        fitman = GetComponentInParent<FitmanBeh>();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            fitman.isAttack = true;
            fitColl.isTrigger = false;
            Destroy(gameObject);
        }
    }
}
