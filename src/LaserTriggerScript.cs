/*
 * When a non-trigger collider on an object named "Solid Skunk1" enters this trigger, it sends a
 * Damage message carrying 2 up that collider's hierarchy.
 */
using UnityEngine;

public class LaserTriggerScript : MonoBehaviour
{

    int dmg = 2;
    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (!col.isTrigger && col.gameObject.name == "Solid Skunk1")
        {
            col.SendMessageUpwards("Damage", dmg);
        }
    }
}
