using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class anim_talking_secret_ending_2 : MonoBehaviour
{
    private Animator anim;
    public bool codecOn;
    public bool codecoOff;
    private float timer = 0;
    private float tmr = 0;
    private float tmr2 = 0;
    public GameObject Text_Colonel;
    public GameObject Text_Skunk;
    public GameObject Skip_Text;
    public TextBoxManager2 manager;
    public GameObject skunk;
    public GameObject colon;
    public GameObject mantis;
    public GameObject fartman;
    public AudioClip voice_sampleC;
    public AudioClip voice_sampleS;
    public AudioSource voiceSource;
    /// <summary>
    /// Static; Start clears it, so it only reports the end of this conversation in the current
    /// scene.
    /// </summary>
    public static bool end;

    public int count = 0;
    public float timerVoice = 0;
    public char[] wordsLine;
    public static bool EndOfCodec1 = false;

    // Use this for initialization
    void Start()
    {
        end = false;
        manager = Object.FindObjectOfType<TextBoxManager2>();
        anim = GetComponent<Animator>();
        timer = 0;
        tmr = 0;
        tmr2 = 0;
        Text_Colonel.SetActive(false);
        Skip_Text.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (secretTimer.letstalk2 == true)
        {
            // Cleared each frame while letstalk2 holds, which overrides the dance started at the
            // end of the first conversation.
            skunk.GetComponent<Animator>().SetBool("dance", false);
            timer += Time.deltaTime;
            if (timer >= 1)
            {
                manager.isActiveTextBox = true;
                manager.EnableTextBox();
                manager.theText.enabled = false;
                tmr += Time.deltaTime;
                manager.theText.enabled = true;
                Text_Colonel.SetActive(false);
                if (tmr >= 3)
                {
                    Skip_Text.SetActive(true);
                }

                if (manager.currentLine == 7)
                {
                    if (timer >= 1)
                    {
                        Text_Colonel.SetActive(true);
                        Text_Skunk.SetActive(false);
                        skunk.GetComponent<Animator>().SetBool("talk", false);
                        voiceSource.clip = voice_sampleC;
                        // Same voice check as the other branches: it repeats each frame until
                        // count reaches the line length, then pauses, sets VoiceOff and resets
                        // count.
                        if (count <= wordsLine.Length && !manager.VoiceOff)
                        {
                            StartCoroutine(voiceColonel());
                            manager.VoiceOn = true;
                        }
                        if (count >= wordsLine.Length)
                        {
                            voiceSource.Pause();
                            manager.VoiceOff = true;
                            manager.VoiceOn = false;
                            count = 0;
                        }
                    }
                }
                else if (manager.currentLine <= manager.endAtLine)
                {
                    if (timer >= 1)
                    {
                        skunk.GetComponent<Animator>().SetBool("talk", true);
                        Text_Skunk.SetActive(true);
                        Text_Colonel.SetActive(false);
                        // As in the first conversation, the clip is set to voice_sampleC, while
                        // voiceSkunk plays voice_sampleS through PlayOneShot.
                        voiceSource.clip = voice_sampleC;
                        StopCoroutine(voiceColonel());
                        if (count <= wordsLine.Length && !manager.VoiceOff)
                        {
                            StartCoroutine(voiceSkunk());
                            manager.VoiceOn = true;
                        }
                        if (count >= wordsLine.Length)
                        {
                            voiceSource.Pause();
                            manager.VoiceOff = true;
                            manager.VoiceOn = false;
                            count = 0;
                        }
                    }

                }

                // Runs on each frame after the last line, so the animation flags and end stay set.
                if (manager.currentLine > manager.endAtLine)
                {
                    manager.DisableTextBox();

                    skunk.GetComponent<Animator>().SetBool("talk", false);
                    skunk.GetComponent<Animator>().SetBool("fartman", true);
                    colon.GetComponent<Animator>().SetBool("fartman", true);
                    mantis.GetComponent<Animator>().SetBool("fartman", true);
                    fartman.GetComponent<Animator>().SetBool("walk", true);
                    end = true;
                }
            }
        }
    }

    /// <summary>
    /// Started by Update on each voiced frame and runs to its yield at once. It reloads line text,
    /// moves count up after more than 0.05 s of frame time, and plays one sample per call unless
    /// the character at count is a space or past the end.
    /// </summary>
    IEnumerator voiceColonel()
    {

        wordsLine = manager.textLines[manager.currentLine].ToCharArray();
        timerVoice += Time.deltaTime;
        if (timerVoice > 0.05f)
        { timerVoice = 0; count++; }
        if (count < wordsLine.Length && !wordsLine[count].Equals(' '))
        {
            voiceSource.PlayOneShot(voice_sampleC);
        }
        else
        {
            voiceSource.Pause();
        }
        yield return new WaitForSeconds(1f);
    }
    IEnumerator voiceSkunk()
    {

        wordsLine = manager.textLines[manager.currentLine].ToCharArray();
        timerVoice += Time.deltaTime;
        if (timerVoice > 0.05f)
        { timerVoice = 0; count++; }
        if (count < wordsLine.Length && !wordsLine[count].Equals(' '))
        {
            voiceSource.PlayOneShot(voice_sampleS);
        }
        else
        {
            voiceSource.Pause();
        }
        yield return new WaitForSeconds(1f);
    }
}
