using UnityEngine;

/// <summary>
/// The boss arena: the fight waits (isPaused) until the hero enters. The control panel opens the
/// titan door and a rocket in the wall zone breaks the wall; both show here.
/// </summary>
public class BossFightArea : MonoBehaviour
{
    public static bool isPaused;
    public static bool titanDoorOn;
    public static bool wallIsBreak;

    public GameObject titanDoor;
    public GameObject brokenWall;

    void Start()
    {
        isPaused = true;
        titanDoorOn = false;
        wallIsBreak = false;
        titanDoor.SetActive(false);
        brokenWall.SetActive(false);
    }

    void Update()
    {
        if (titanDoorOn)
        {
            titanDoor.SetActive(true);
        }
        if (wallIsBreak)
        {
            brokenWall.SetActive(true);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            isPaused = false;
        }
    }
}
