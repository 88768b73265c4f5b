using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one maze room. It picks numberOfZnak distinct symbols in random order and puts them on
/// random spots as the correct doors in that order. Every other spot gets a different unused symbol
/// as a wrong door.
/// </summary>
public class LabirintScript : MonoBehaviour
{
    public int numberOfZnak;
    /// <summary>
    /// Static, so the Start of a later maze replaces it.
    /// </summary>
    private static Sprite[] znak; //massive of count of znak for mark this specific labirint

    private float updateAstarTime;
    private bool scanned;

    public Transform playerTeleportSpot;
    private Transform spotOfLab;
    private LabirintSpawn falseEnter;
    private LabirintSpawn trueEnter;

    public GameObject newLab; //next level of labirint
    public GameObject failLab; //labirint if you choose wrong way
    public GameObject gromkogovor;


    public Sprite[] znaks;
    private List<Sprite> znaksMod; //make copy, otherwise all object will have same znak sprite
    public GameObject[] spotsForZnaks;
    private List<GameObject> spotsMod; //make copy of spotsForZnaks to delete object and make them not changeable

    private ZombieDictionaryZnaks dictionary;
    public string lastLine = string.Empty;

    void Start()
    {
        // With one symbol, the fail maze comes from ZombieDictionaryZnaks.pref1 instead of the
        // Inspector.
        if (numberOfZnak == 1)
        {
            dictionary = GameObject.FindGameObjectWithTag("GameController").GetComponent<ZombieDictionaryZnaks>();
            failLab = dictionary.pref1;
        }

        updateAstarTime = Time.time;
        gromkogovor.SetActive(true);
        znak = new Sprite[numberOfZnak];
        spotOfLab = transform;

        znaksMod = new List<Sprite>();
        spotsMod = new List<GameObject>();

        znaksMod.AddRange(znaks);
        spotsMod.AddRange(spotsForZnaks);

        // Every spot needs its own sprite, so znaks must hold at least spotsForZnaks.Length
        // sprites, and spotsForZnaks at least numberOfZnak.
        for (int i = 0; i < numberOfZnak; i++)
        {
            int rand = Random.Range(0, znaksMod.Count);
            znak[i] = znaksMod[rand];
            znaksMod.RemoveAt(rand);

            if (i == 0)
            {
                Debug.Log(znak[i].name);
                // Each sprite name must be a key of ZombieDictionaryZnaks.dictionary. With three
                // symbols lastLine reads like "CLOCK then TREE then MAGIC".
                lastLine = ZombieDictionaryZnaks.dictionary[znak[i].name].ToUpper();
            }
            else
            {
                lastLine = lastLine + " then " + ZombieDictionaryZnaks.dictionary[znak[i].name].ToUpper();
            }

        }

        for (int i = 0; i < numberOfZnak; i++)
        {
            int rand = Random.Range(0, spotsMod.Count);
            spotsMod[rand].GetComponent<SpriteRenderer>().sprite = znak[i];
            trueEnter = spotsMod[rand].GetComponent<LabirintSpawn>();
            spotsMod.RemoveAt(rand);

            trueEnter.oldLab = this;
            trueEnter.playerSpot = playerTeleportSpot;
            trueEnter.newLab = newLab;
            trueEnter.failLab = failLab;
            // This door is correct only as the i-th door entered, counting from 0.
            trueEnter.numOrder = i;
            trueEnter.spot = spotOfLab;
        } //knowing that this labirint have <numberOfZnak>. Make for to give each object sprite of znak 

        foreach (GameObject spot in spotsMod)
        {
            int rand = Random.Range(0, znaksMod.Count);
            spot.GetComponent<SpriteRenderer>().sprite = znaksMod[rand];
            znaksMod.RemoveAt(rand);
            falseEnter = spot.GetComponent<LabirintSpawn>();
            falseEnter.oldLab = this;
            falseEnter.failLab = failLab;
            // 100 is never reached by the shared counter while numberOfZnak stays below 100, so
            // these doors always count as wrong.
            falseEnter.numOrder = 100;
            falseEnter.playerSpot = playerTeleportSpot;
            falseEnter.spot = spotOfLab;
        } //give sprite for rest objects
    }

    private void Update()
    {
        // Rebuilds the A* graph once, 0.2 s after Start rather than in Start itself.
        if (!scanned && (updateAstarTime + 0.2f) < Time.time)
        {
            AstarPath.active.Scan(); //make graph of path on scene
            scanned = true;
        }
    }
}
