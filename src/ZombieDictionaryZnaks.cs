/*
 * Holds scene objects that the maze scripts fetch, plus a static table that maps sign sprite names
 * to the words LabirintScript joins into its answer line. The table is filled in Awake. A sprite
 * name missing from it makes the lookup in LabirintScript throw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZombieDictionaryZnaks : MonoBehaviour {

    public Text dialogName;
    private GameObject notification;
    public GameObject lukeOpened;
    public GameObject lukeClosed;
    public GameObject pref1;
    public Text questText;
    public GameObject loadscreen;

    //this script contains dictionaries of algorythm on every location
    public static Dictionary<string, string> dictionary = new Dictionary<string, string>();
    private void Awake()
    {
        notification = GameObject.FindGameObjectWithTag("ZombieNotification");
        // The static table outlives a reload of the level, so it is filled anew.
        dictionary.Clear();
        // Dictionary.Add throws on a key that is already present, so the Clear above has to run
        // first.
        dictionary.Add("BulletZnak", "bullet");
        dictionary.Add("ClockZnak", "clock");
        dictionary.Add("ComputerZnak", "office");
        dictionary.Add("CowZnak", "ferm");
        dictionary.Add("EvilZnak", "evil");
        dictionary.Add("GraveZnak", "death");
        dictionary.Add("MagicZnak", "magic");
        dictionary.Add("MusicZnak", "music");
        dictionary.Add("PhoneZnak", "call");
        dictionary.Add("SnakeZnak", "infinity");
        dictionary.Add("ToiletZnak", "poop");
        dictionary.Add("TreeZnak", "tree");
    }

    public void setNotificationActive()
    {
        // LabirintSpawn.changeLab calls this each time one maze is swapped for the next.
        notification.SetActive(true);
    }

    public Text getDialogName()
    {
        return dialogName;
    }
}
