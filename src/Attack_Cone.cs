/*
 * Finds the RookieBehavior on this object or a parent when it wakes, and checks trigger contacts
 * for the object named "Solid Skunk1".
 */
using UnityEngine;

public class Attack_Cone : MonoBehaviour {
    public RookieBehavior rookie;
    public bool isLeft;

    void Awake()
    {
        rookie = this.gameObject.GetComponentInParent<RookieBehavior>();
    }
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.name == "Solid Skunk1")
        {

        }
    }
}
