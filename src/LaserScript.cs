/*
 * Switches five laser objects on and off from one timer that advances only while AlarmMGF.Alarm is
 * false and is reset to zero while it is true. Each physics step the timer is taken modulo a
 * period of 6, 8 or 10 seconds. Each laser is off early in its period and on for the rest.
 */
using UnityEngine;

public class LaserScript : MonoBehaviour {
    public GameObject laser1;
    public GameObject laser2;
    public GameObject laser3;
    public GameObject laser4;
    public GameObject laser5;

    public float tmr;
    public float n;
    public float a;
    public float b;
    public float c;

    public bool lol;
    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void FixedUpdate()
    {
        // tmr is advanced below, only when no alarm is on.
        n = tmr % 6;
        a = tmr % 6;
        b = tmr % 8;
        c = tmr % 10;

        // Example: tmr = 7.5 gives n = 1.5, so laser1 turns off; at tmr = 9, n = 3 and it turns
        // on. Values between 2 and 3 match both ranges, and on wins because it is applied second.
        if (n > 0 && n < 3)
        {
            laser1.SetActive(false);
        }
        if (n > 2 && n < 6)
        {
            laser1.SetActive(true);
        }
        //laser2 == laser1
        if (a > 0 && a < 3)
        {
            laser2.SetActive(false);
        }
        if (a > 2 && a < 6)
        {
            laser2.SetActive(true);
        }
        // A value of exactly 0 or 2 matches neither range, so lasers 3 and 4 keep their previous
        // state on that step.
        if (b > 0 && b < 2)
        {
            laser3.SetActive(false);
            laser4.SetActive(false);
        }
        if (b > 2 && b < 8)
        {
            laser3.SetActive(true);
            laser4.SetActive(true);
        }
        if (c > 0 && c < 2)
        {
            laser5.SetActive(false);
        }
        if (c > 2 && c < 10)
        {
            laser5.SetActive(true);
        }

        if (AlarmMGF.Alarm)
        {           
            // While the alarm holds tmr at 0, every remainder is 0, which matches no range, so
            // each laser keeps its current state.
            tmr = 0;
        }
        if (!AlarmMGF.Alarm)
        {
            tmr += Time.deltaTime;
        }
    }
}
