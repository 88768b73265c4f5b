/*
 * Moves this object toward points in Points and, once anim_mgf_6.TalkCodecOver is set, runs a
 * timed sequence. Its audio source, found on the object named "Mantis", pauses and resumes with
 * pauseMGF.paused. After the codec flag, arriving at a point stops movement and picks a random
 * next point, and a 3 second tick restores normSpeed. After 100 seconds it sets
 * EventTrigger.MantisTalk and TimeIsOver, stops and switches the animator to Idle.
 */
using System;
using UnityEngine;

public class MantisBeh : MonoBehaviour {
    
     public float moveSpd;
    public float maxSpeed;
    private float timer;
    public float normSpeed = 1f;
    public Transform target;
    public Transform[] Points;
    public Transform gg;
    public int _currentPoint;
    private float Distance;
    
    private bool isFacingRight = true;

    private AudioSource sourceAudio;

    public AudioClip clip;
    public float tmr;
    public static bool TimeIsOver;

    private Animator anim;
    

    // Use this for initialization
    void Start () {
        _currentPoint = 0;
        
        
        timer = 0;
        sourceAudio = GameObject.Find("Mantis").GetComponent<AudioSource>();
        sourceAudio.enabled = false;
        tmr = 0f;
        // TimeIsOver is static, so this reset affects every reader when an instance starts.
        TimeIsOver = false;
        anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        if (pauseMGF.paused)
        {
            sourceAudio.Pause();
        }
        if (!pauseMGF.paused)
        {
            sourceAudio.UnPause();
        }

        target = Points[_currentPoint];
        // Movement runs even before the codec flag, toward Points[0] at the starting moveSpd.
        transform.position = Vector3.MoveTowards(transform.position, Points[_currentPoint].position, moveSpd * Time.deltaTime);

        if (anim_mgf_6.TalkCodecOver)
        {
            sourceAudio.enabled = true;
            tmr += Time.deltaTime;
            if(tmr > 100)
            {
                EventTrigger.MantisTalk = true;
                moveSpd = 0;
                TimeIsOver = true;
                anim.SetBool("TalkOff", false);
                anim.SetBool("Idle", true);
            }  


            float wp = Vector2.Distance(transform.position, Points[_currentPoint].position);

            // Distance is private and has no assignment, so it is 0 and this holds only when
            // MoveTowards lands exactly on the point.
            if (wp <= Distance)
            {
                moveSpd = 0f;
                // The integer Random.Range excludes its maximum, so any index can come up,
                // including the current one.
                _currentPoint = UnityEngine.Random.Range(0, Points.Length);
            }

            timer += Time.deltaTime;

            // After each 3 second tick, speed returns to normSpeed, which also ends the pause
            // taken at a point; once the time is over it stays 0.
            if(timer >= 3 && !TimeIsOver)
            {
                timer = 0;
                moveSpd = normSpeed;
            }
        }
    }
}
