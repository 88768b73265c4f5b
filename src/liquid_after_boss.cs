/*
 * Opens the way when the player is inside this trigger while playerAttackMGF reports attacking.
 * Enter and exit events from a Player-tagged collider keep isInColl current. Once the static
 * OpenWay is set, the way object is deactivated every frame.
 */
using UnityEngine;

public class liquid_after_boss : MonoBehaviour
{
    public static bool farted;
    private playerAttackMGF playerAtt;
    public static bool OpenWay;
    public GameObject way;
    public bool isInColl;
	// Use this for initialization
	void Start () 
    {
        // Both flags are static, so each Start clears them for every reader.
        farted = false;
        playerAtt = FindObjectOfType<playerAttackMGF>();
        OpenWay = false;
	}

    void Update()
    {
        if(isInColl && playerAtt.attacking)
        {
            farted = true;
            OpenWay = true;
        }

        if(OpenWay)
        {
            way.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            isInColl = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            isInColl = false;
        }
    }
}
