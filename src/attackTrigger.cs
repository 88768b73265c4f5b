using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fart's reach, a trigger child of the hero: officers and butches in it take dmg, and each
/// pedestrian in it counts once as a farted civilian.
/// </summary>
public class attackTrigger : MonoBehaviour
{
    public int dmg = 1;
    HashSet<GameObject> farted = new HashSet<GameObject>();

    void OnTriggerEnter2D(Collider2D coll)
    {
        MentBehavior ment = coll.GetComponent<MentBehavior>();
        FitmanBeh fitman = coll.GetComponent<FitmanBeh>();
        if (ment != null)
        {
            ment.Damage(dmg);
        }
        else if (fitman != null)
        {
            fitman.Damage(dmg);
        }
        else if (coll.CompareTag("NPC") && farted.Add(coll.gameObject))
        {
            // MainGameScore scores the new count.
            PlayerPrefs.SetInt("NumNPC", PlayerPrefs.GetInt("NumNPC") + 1);
        }
    }
}
