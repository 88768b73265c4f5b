using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class anim_talking_mgf_3_dop : MonoBehaviour
{
    private Animator anim;
    public bool codecOn;
    public bool codecoOff;
    private float timer = 0;
    private float tmr = 0;
    private float tmr2 = 0;
    public GameObject Text_Colonel;
    public GameObject Skip_Text;
    public GameObject blackbg;
    public TextBoxManager3 manager;
    public AudioClip voice_sampleC;
    public AudioClip voice_sampleS;
    public AudioSource voiceSource;

    public int count = 0;
    public float timerVoice = 0;
    public char[] wordsLine;

    // Use this for initialization
    void Start()
    {
        manager = Object.FindObjectOfType<TextBoxManager3>();
        anim = GetComponent<Animator>();
        timer = 0;
        tmr = 0;
        tmr2 = 0;
        Text_Colonel.SetActive(false);
        Skip_Text.SetActive(false);
        HeroBehaviorMGF.OnPause = false;
        blackbg.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (anim_talking_mgf_3.Perdsay == true)
        {
            // tmr starts with Perdsay, not after the delay, so the skip prompt shows at the same
            // two-second mark as the box.
            tmr += Time.deltaTime;
            if (tmr >= 2)
            {
                Skip_Text.SetActive(true);
            }

            timer += Time.deltaTime;

            if (timer >= 2)
            {
                manager.isActiveTextBox = true;
                manager.EnableTextBox();
                manager.theText.enabled = false;
                manager.theText.enabled = true;
                Text_Colonel.SetActive(true);
                if (manager.currentLine == 0)
                {
                    if (manager.currentLine < manager.endAtLine)
                    {

                        if (timer >= 2)
                        {
                            Text_Colonel.SetActive(true);
                            blackbg.SetActive(true);
                            voiceSource.clip = voice_sampleC;
                            StopCoroutine(voiceSkunk());
                            // Voicing restarts each frame until count reaches the length of the
                            // line last loaded. Then the source pauses, VoiceOff is set and count
                            // returns to 0.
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
                }
                // Once past the last line the box is closed. This runs again on each later frame
                // because Perdsay stays true.
                if (manager.currentLine > manager.endAtLine)
                {
                    manager.DisableTextBox();
                    StopCoroutine(voiceColonel());
                    StopCoroutine(voiceSkunk());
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
