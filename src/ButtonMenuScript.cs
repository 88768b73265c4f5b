/*
 * Every frame, tints the Button's Image with the button's disabled colour, repainting any other
 * colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMenuScript : MonoBehaviour {
    Button button;
    public bool isSelect;
    // Use this for initialization
    void Start () {
        button = GetComponent<Button>();
	}

    void Update()
    {
        button.GetComponent<Image>().color = button.colors.disabledColor;
    }
}
