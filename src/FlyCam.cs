/*
 * Moves the camera to x 0, the target's height plus 0.6, and z -10. It does this only while the
 * height sampled once a second is above the previous sample and HeroBehaviorFly.isWinner is false.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour
{
    private Vector2 direction;
    public GameObject targ;
    private float timer1;
    private float Ynew;
    private float Yold;
    // Start is called before the first frame update
    void Start()
    {
        timer1 = 0;
        // Starting with Ynew above Yold lets the camera follow during the first second, before any
        // sample exists.
        Ynew = -1000;
        Yold = -2000;
    }

    // Update is called once per frame
    void Update()
    {
        timer1 += Time.deltaTime;
        if (timer1 >= 1)
        {
            Yold = Ynew;
            Ynew = targ.transform.position.y;
            timer1 = 0;
        }

        if (Ynew > Yold && HeroBehaviorFly.isWinner == false)
        {
            Vector3 position = new Vector3(0, targ.transform.position.y + 0.6f, -10);
            transform.position = position;
        }
    }
}
