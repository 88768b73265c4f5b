using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Translates this Text's own content at start when Russian is selected. The content must match a
/// translate key exactly.
/// </summary>
public class smallUILocalization : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Text text = gameObject.GetComponent<Text>();
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            text.text = LocakizationManagerUI.translate(text.text);
        }
    }
}
