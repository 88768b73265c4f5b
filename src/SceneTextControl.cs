using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows textLines one at a time with a typewriter effect. Fire skips the typing, or advances to
/// the next line once a line is fully shown.
/// </summary>
public class SceneTextControl : MyTextClass
{
    public bool isActiveTextBox; // Turn on once when you enter in the radix of collider       
    public string[] textLines; // Massive for lines of text    
    public int currentLine, endAtLine; //Current and last lines of text file    
    public GameObject textBox; // Object with text    
    private Text textUI; // Object with text component   
    public float typeSpeed; // Speed of typing    
    private bool isTyping, cancelTyping, isSoundPlay; // For handling shirnk and mouse pressing       
    public AudioSource typewriterSound;

    void Start()
    {
        typewriterSound = GetComponent<AudioSource>();
        textUI = textBox.GetComponentInChildren<Text>();
        if (theText != null)
        {
            // Splitting on '\n' alone leaves any '\r' on each line. A trailing newline adds an
            // empty last line.
            textLines = (theText.text.Split('\n'));
            endAtLine = textLines.Length - 1; // Last line is the index of   the last line of text file           
        }
    }
    void Update()
    {
        // While the box is inactive or the game is paused, the typing sound is stopped every frame
        // and input is ignored.
        if (!isActiveTextBox || ZombieMain2Pause.isPause)
        {
            typewriterSound.Stop();
            isSoundPlay = false;
            return;
        }
        if (isTyping && !isSoundPlay)
        {
            typewriterSound.Play();
            isSoundPlay = true;
        }
        else if (!isTyping)
        {
            typewriterSound.Stop();
            isSoundPlay = false;
        }

        

        if (isActiveTextBox && Input.GetButtonDown("Fire"))
        {
            if (!isTyping) //If text isn't coming (player press the button when the text has come)
            {
                currentLine += 1;
                // Going past the last line closes the box, and DisableTextBox resets currentLine
                // to 0.
                if (currentLine > endAtLine)
                {
                    DisableTextBox();
                }
                else
                {
                    StartCoroutine(TextScroll(textLines[currentLine]));
                }
            }
            else if (isTyping && !cancelTyping) //If user haven't canceled typing
            {
                // The running coroutine sees this flag after its current wait and shows the whole
                // line.
                cancelTyping = true;
            }
        }
    }
    public void EnableTextBox()
    {
        textBox.SetActive(true);
        isActiveTextBox = true;
        // Starts from currentLine, so textLines must already be filled.
        StartCoroutine(TextScroll(textLines[currentLine]));
    }
    public void DisableTextBox()
    {
        textBox.SetActive(false);
        isActiveTextBox = false;
        currentLine = 0;
    }
    public void ReloadScript(TextAsset theText)
    {
        if (theText != null)
        {
            textLines = new string[1];
            textLines = (theText.text.Split('\n'));
            // currentLine is not reset here; a shorter script can leave it past endAtLine.
            endAtLine = textLines.Length - 1;
        }
    }

    public void changeTextBox(GameObject textBox)
    {
        this.textBox = textBox;
        // TextScroll writes to textUI, so it must follow the new box, which DisableTextBox may have
        // switched off.
        textUI = textBox.GetComponentInChildren<Text>(true);
    }
    private IEnumerator TextScroll(string lineOfText)
    {
        int letter = 0;
        textUI.text = string.Empty;
        isTyping = true;
        cancelTyping = false;
        // The loop stops before the last character, which appears along with the full line below.
        // For "Hi!", "H" and "i" are typed, then "Hi!" is set. An empty line skips the loop.
        while (isTyping && !cancelTyping && letter < (lineOfText.Length - 1))
        {
            textUI.text += lineOfText[letter];
            letter += 1;
            // Each character takes typeSpeed seconds.
            yield return new WaitForSeconds(typeSpeed);
        }
        textUI.text = lineOfText;
        isTyping = false;
        cancelTyping = false;

    }
}
