using UnityEngine;

/// <summary>
/// The stealth alarm: a sighting (RookieWatchTrigger.watched) turns it on, and it counts timeAlarm
/// down to 0, where it ends. RookieCount holds the guards still standing.
/// </summary>
public class AlarmMGF : MonoBehaviour
{
    public static bool Alarm;
    // Seconds left; each sighting refills it to 99.99.
    public static float timeAlarm;
    public static int RookieCount;

    void Start()
    {
        Alarm = false;
        timeAlarm = 0f;
        RookieCount = FindObjectsOfType<RookieBehavior>().Length;
    }

    void Update()
    {
        if (RookieWatchTrigger.watched && !Alarm)
        {
            Alarm = true;
            timeAlarm = 99.99f;
        }
        if (Alarm)
        {
            timeAlarm -= Time.deltaTime;
            if (timeAlarm <= 0f)
            {
                timeAlarm = 0f;
                Alarm = false;
                RookieWatchTrigger.watched = false;
            }
        }
    }
}
