/*
 * When the Rus preference is 1, Awake puts this inspector-set text asset into the sibling
 * MyTextClass before Start runs.
 */
using UnityEngine;

public class ChangeTextLocalization : MonoBehaviour
{
    public TextAsset theText;
    void Awake()
    {
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            gameObject.GetComponent<MyTextClass>().theText = theText;
        }
    }
}
