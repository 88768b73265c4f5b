/*
 * Shows a dialogue box that types lines one character at a time and advances them on the Fire
 * button. A typewriter sound plays while a line is typing. The lines come from splitting a text
 * asset on '\n', and currentLine and endAtLine bound which lines are shown. EnableTextBox starts
 * typing currentLine and can freeze the player, while DisableTextBox hides the box, stops typing
 * and lets the player move. Callers load lines with ReloadScript and set the range fields before
 * calling EnableTextBox.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ZombieTextBox : MyTextClass
{
    public GameObject textBox;
    public Text textUI;

    public string[] textLines;
    public int currentLine;
    public int endAtLine;

    public playerZombieBehavior player;

    private bool isTyping;
    private bool cancelTyping;
    public float typeSpeed;

    public bool isActiveTextBox;
    public bool stopPlayerMovement;

    private bool isSoundPlay;
    public Animator anim;
    AudioSource typewriterSound;

    void Awake()
    {
        typewriterSound = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        if (theText != null)
        {
            textLines = (theText.text.Split('\n'));
        }

        // endAtLine 0 means the last line: a four-line asset gives endAtLine 3.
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

    // Update is called once per frame
    void Update()
    {
        // While the box is hidden or the static pause flag is set, the sound stops and all input
        // is ignored.
        if (!isActiveTextBox || ZombieMain2Pause.isPause)
        {
            typewriterSound.Stop();
            isSoundPlay = false;
            return;
        }
        // isSoundPlay keeps Play from restarting the clip on every frame of typing.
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
        // The Skip button closes the whole dialogue at once, whatever line is showing.
        if (Input.GetButtonDown("Skip"))
        {
            DisableTextBox();
        }
        if (Input.GetButtonDown("Fire"))
        {
            // Once a line is fully typed, Fire moves to the next one. With endAtLine 3 and
            // currentLine 3, Fire makes currentLine 4 and closes the box.
            if (!isTyping)
            {
                currentLine += 1;

                if (currentLine > endAtLine)
                {
                    DisableTextBox();
                }
                else
                {
                    StartCoroutine(TextScroll(textLines[currentLine]));
                }
            }
            else if (isTyping && !cancelTyping)
            {
                // While a line is typing, Fire only sets cancelTyping, which ends the coroutine's
                // loop so the whole line appears.
                cancelTyping = true;
            }
        }
    }

    public void EnableTextBox()
    {
        textBox.SetActive(true);
        isActiveTextBox = true;
        typewriterSound.Play();
        // currentLine must be a valid index into textLines, so callers set it before this call.
        StartCoroutine(TextScroll(textLines[currentLine]));

        if (stopPlayerMovement)
        {
            player.canMove = false;
        }
        
    }

    public void DisableTextBox()
    {
        textBox.SetActive(false);
        // A line still typing stops here, so it can't type into the next one.
        StopAllCoroutines();

        // player must be assigned. Movement is unlocked whether or not stopPlayerMovement was set
        // when the box opened.
        player.canMove = true;
        if (anim != null)
        {
            anim.SetBool("Move", false);
        }
        isActiveTextBox = false;
    }
    public void ReloadScript(TextAsset theText) // перезагрузка диалога 
    {
        if (theText != null)
        {
            textLines = new string[1]; // очищаем массив со строками
            textLines = (theText.text.Split('\n')); // записываем текст из ассета в массив
        }
    }

    public void ReloadScript(TextAsset theText, string lastLine) // перезагрузка диалога с последней строкой
    {
        if (theText != null)
        {
            // lastLine is added after all split lines, so a three-line asset gives four entries
            // with lastLine at index 3.
            System.Collections.ArrayList list =
                new System.Collections.ArrayList(theText.text.Split('\n'));
            list.Add(lastLine);

            textLines = new string[1];
            textLines = (string[])list.ToArray(typeof(string));
        }
    }

    private IEnumerator TextScroll(string lineOfText) // печатающий текст сценарий
    {
        int letter = 0; // счетчик позиции буквы в тексте				
        textUI.text = string.Empty;
        isTyping = true;
        cancelTyping = false;

        // The loop waits typeSpeed seconds per character and stops one character before the end,
        // or as soon as typing is cancelled.
        while (isTyping && !cancelTyping && (letter < lineOfText.Length - 1))
        {


            textUI.text += lineOfText[letter];
            letter += 1;

            yield return new WaitForSeconds(typeSpeed);
        }

        // Writing the full line here shows the final character and any characters left untyped
        // after a cancel.
        textUI.text = lineOfText;
        isTyping = false;
        cancelTyping = false;
    }
}
