/*
 * When the player enters, sets first and the static talking flag and sets the player's maxSpeed to
 * 0. Start clears talking and finds the Animator on the object named "liquid".
 */
using UnityEngine;

public class TriggeredZoneBoss : MonoBehaviour
{
    private GameObject TriggeredZone;
    private HeroBehaviorMGF player;
    public bool first;
    private Animator anim;
    public static bool talking = false;

    // Use this for initialization
    void Start()
    {
        talking = false;
        player = FindObjectOfType<HeroBehaviorMGF>();
        first = false;
        anim = GameObject.Find("liquid").GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (first == true)
        {

        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            first = true;
            talking = true;
            player.maxSpeed = 0f;
        }
    }
}
