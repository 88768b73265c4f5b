using UnityEngine;

/// <summary>
/// Swaps in the assigned sprite at start when Russian is selected. Otherwise the sprite set in the
/// editor stays.
/// </summary>
public class ChangeSpriteScript : MonoBehaviour
{
    public Sprite sprite;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprite;
        }
    }
}
