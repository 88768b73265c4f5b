/*
 * Holds a text asset. ChangeTextLocalization swaps in another one when Rus is 1.
 */
using UnityEngine;

public class MyTextClass : MonoBehaviour
{
    public TextAsset theText;
}
