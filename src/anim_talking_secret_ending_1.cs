using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class anim_talking_secret_ending_1 : MonoBehaviour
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
    public TextBoxManager manager;
    public GameObject skunk;
    public GameObject colon;
    public GameObject mantis;
    public AudioClip voice_sampleC;
    public AudioClip voice_sampleS;
    public AudioSource voiceSource;

    public int count = 0;
    public float timerVoice = 0;
    public char[] wordsLine;
    public static bool EndOfCodec1 = false;

    // Use this for initialization
    void Start()
    {
        manager = Object.FindObjectOfType<TextBoxManager>();
        anim = GetComponent<Animator>();
        timer = 0;
        tmr = 0;
        tmr2 = 0;
        Text_Colonel.SetActive(false);
        Skip_Text.SetActive(false);
        // colon and mantis stay hidden until the conversation ends.
        colon.SetActive(false);
        mantis.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (secretTimer.letstalk == true)
        {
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

                if (manager.currentLine == 8)
                {
                    if (timer >= 1)
                    {
                        Text_Colonel.SetActive(true);
                        Text_Skunk.SetActive(false);
                        skunk.GetComponent<Animator>().SetBool("talk", false);
                        voiceSource.clip = voice_sampleC;
                        // Voicing restarts each frame until count reaches the line length. Then
                        // the source pauses, VoiceOff is set and count returns to 0.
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
                        // The clip set here is voice_sampleC, but voiceSkunk passes voice_sampleS
                        // to PlayOneShot, which plays the clip it is given.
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
                if (manager.currentLine > manager.endAtLine)
                {
                    manager.DisableTextBox();
                    secretTimer.letsDance = true;
                    // The dance is started only while the second conversation has not begun, since
                    // anim_talking_secret_ending_2 clears it.
                    if (secretTimer.letstalk2 == false)
                    {
                        skunk.GetComponent<Animator>().SetBool("talk", false);
                        skunk.GetComponent<Animator>().SetBool("dance", true);
                    }
                    colon.SetActive(true);
                    mantis.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Started by Update on each voiced frame and runs to its yield at once. It reloads the current
    /// line, advances count once more than 0.05 s of frame time has built up, and plays one sample
    /// per call unless the character at count is a space or past the end.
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
