using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Counts ExpTmr down from 300 and raises both static flags once it reaches zero.
/// </summary>
public class Timer_For_EXP : MonoBehaviour
{

    private Color color;
    public float ExpTmr = 300f;
    public static bool endOfTimer;
    public static bool threethousand;

    void Start()
    {
        endOfTimer = false;
        threethousand = false;
        ExpTmr = 300f;
    }

    void FixedUpdate()
    {
        if(!liquid_after_boss.farted)
        {
            // Each fixed step removes 0.2 on top of the elapsed time, so at a 0.02 s step the 300
            // runs out after about 300 / 0.22 = 1364 steps, roughly 27 s.
            ExpTmr -= Time.deltaTime + 0.2f;
            GetComponent<Text>().text = ExpTmr.ToString("f3");
            if (ExpTmr <= 0)
            {
                ExpTmr = 0;
                GetComponent<Text>().text = "0.0";
                endOfTimer = true;
                threethousand = true;
            }
        }
    }
}
