/*
 * When the Player enters the trigger, unlocks the named Steam achievement, stores stats, and
 * removes this object so it fires once.
 */
using Steamworks;
using UnityEngine;

public class TurnOnAchievementTrigger : MonoBehaviour
{
    public string achievement;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            SteamUserStats.SetAchievement(achievement);
            SteamUserStats.StoreStats();
            Destroy(gameObject);
        }
    }
}
