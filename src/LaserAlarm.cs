/*
 * When a collider named "LaserCheck" enters this trigger, it sets the shared static
 * RookieWatchTrigger.watched flag and the local lol flag.
 */
using UnityEngine;

public class LaserAlarm : MonoBehaviour {
    public bool lol;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "LaserCheck")
        {            
            RookieWatchTrigger.watched = true;
            lol = true;
        }
    }
}
