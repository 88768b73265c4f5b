using UnityEngine;

/// <summary>
/// Shows the information object only while the player is inside this trigger.
/// </summary>
public class ZombiePointerScript : MonoBehaviour
{
    public GameObject information;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            information.SetActive(true);
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            information.SetActive(false);
        }
    }
}
