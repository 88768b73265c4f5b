using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The codec text box of the Mission Gone Serious talks: textfile's lines are read at start, the
/// current line shows while the box is active, and Fire moves to the next one. The talk scripts
/// drive it and close it past endAtLine.
/// </summary>
public class TextBoxManager : CodecTextBox<TextBoxManager>
{
}

/// <summary>
/// The box itself, written once for TextBoxManager and TextBoxManager2..4. Each of them has its own
/// static isTalk, since T differs.
/// </summary>
public class CodecTextBox<T> : MonoBehaviour where T : CodecTextBox<T>
{
    public GameObject textBox;
    public Text theText;
    public TextAsset textfile;

    public string[] textLines;
    public int currentLine;
    public int endAtLine;

    public bool isActiveTextBox;
    // The talk scripts set VoiceOff when a line's voice is done; the next line lets it speak again.
    public bool VoiceOn;
    public bool VoiceOff;

    // While a talk runs, pauseMGF refuses the pause.
    public static bool isTalk;

    void Start()
    {
        isTalk = false;
        if (textfile != null)
        {
            textLines = textfile.text.Split('\n');
        }
        // 0 means run to the last line.
        if (endAtLine == 0)
        {
            endAtLine = textLines.Length - 1;
        }
        if (isActiveTextBox)
        {
            EnableTextBox();
        }
        else
        {
            DisableTextBox();
        }
    }

    void Update()
    {
        if (!isActiveTextBox)
        {
            return;
        }
        if (Input.GetButtonDown("Fire"))
        {
            currentLine += 1;
            VoiceOff = false;
        }
        if (currentLine <= endAtLine)
        {
            theText.text = textLines[currentLine];
        }
    }

    public void EnableTextBox()
    {
        textBox.SetActive(true);
        isActiveTextBox = true;
        isTalk = true;
    }

    public void DisableTextBox()
    {
        textBox.SetActive(false);
        isActiveTextBox = false;
        isTalk = false;
    }
}
