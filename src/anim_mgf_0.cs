using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

public class anim_mgf_0 : MonoBehaviour {
    private Animator anim;
    public bool codecOn;
    public bool codecoOff;
    private float timer;
    private float tmr;
    public GameObject codec_colon1;
    public GameObject codec_sk1;
    public GameObject Text_Skunk;
    public GameObject Text_Colonel;
    public GameObject Skip_Text;
    public TextBoxManager manager;

    public AudioClip voice_sampleC;
    public AudioClip voice_sampleS;
    public AudioSource voiceSource;
    public int count;
    public float timerVoice;
    public char[] wordsLine;

    void Start()
    {
        manager = FindObjectOfType<TextBoxManager>();
        anim = GetComponent<Animator>();
        timer = 0;
        tmr = 0;
        codec_colon1.SetActive(false);
        codec_sk1.SetActive(false);
        Text_Skunk.SetActive(false);
        Text_Colonel.SetActive(false);
        Skip_Text.SetActive(false);
    }

    void Update()
    {
        // timer keeps running for the whole scene, and everything below waits until it reaches 2.
        timer += Time.deltaTime;
        if (timer >= 2)
        {
            manager.isActiveTextBox = true;
            manager.EnableTextBox();

            codec_colon1.SetActive(true);
            codec_sk1.SetActive(true);

            // The text is hidden on each frame and enabled again once tmr reaches 1, so it appears
            // one second after the box.
            manager.theText.enabled = false;
            tmr += Time.deltaTime;
            if (tmr >= 1)
            {
                manager.theText.enabled = true;
                Text_Skunk.SetActive(true);
                Text_Colonel.SetActive(false);
            }
            if (tmr >= 3)
            {
                Skip_Text.SetActive(true);
            }

            // Skunk lines. The portrait and voice changes here also wait until tmr is over 1.
            if (manager.currentLine == 0 || manager.currentLine == 1 || manager.currentLine == 4 || manager.currentLine == 15 || manager.currentLine == 17 || manager.currentLine == 24)
            {
                if (tmr > 1)
                {
                    codec_sk1.GetComponent<Animator>().SetBool("SkunkTalk", true);
                    codec_colon1.GetComponent<Animator>().SetBool("ColonelTalk", false);
                    voiceSource.clip = voice_sampleS;
                    StopCoroutine(voiceColonel());
                    // The voice runs while count has not passed the line length and VoiceOff is
                    // clear. Once count reaches the length, the voice pauses, VoiceOff is set and
                    // count returns to 0.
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
            else if (tmr >= 1 && manager.currentLine <= manager.endAtLine)
            {
                codec_colon1.GetComponent<Animator>().SetBool("ColonelTalk", true);
                codec_sk1.GetComponent<Animator>().SetBool("SkunkTalk", false);
                Text_Skunk.SetActive(false);
                Text_Colonel.SetActive(true);
                voiceSource.clip = voice_sampleC;
                StopCoroutine(voiceSkunk());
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

            // Past the last line the box and portraits are closed, and the Animator gets codecOff.
            if (manager.currentLine > manager.endAtLine)
            {
                manager.DisableTextBox();

                codec_colon1.SetActive(false);
                codec_sk1.SetActive(false);

                anim.SetBool("codecOff", true);
                timer += Time.deltaTime;

                // timer is already at least 2 inside this block, so the load is requested in the
                // first frame past endAtLine.
                if (timer >= 2)
                {
                    SceneManager.LoadScene("MGF");
                }
            }
        }
    }
    /// <summary>
    /// Each call does one step and then waits a second before it ends. It reloads the current
    /// line's characters, adds this frame's time to timerVoice, and advances count once timerVoice
    /// exceeds 0.05. A clip plays when the character at count is not a space. Update starts a call
    /// every frame, so count advances across calls. At 60 fps a step comes every fourth frame, so a
    /// 20-character line takes about 80 frames, roughly 1.3 s.
    /// </summary>
    IEnumerator voiceColonel()
    {
        wordsLine = manager.textLines[manager.currentLine].ToCharArray();
        timerVoice += Time.deltaTime;

        if (timerVoice > 0.05)
        {
            timerVoice = 0;
            count += 1;
        }

        // The length test comes first, so a count equal to the length does not index past the end.
        if (count < wordsLine.Length && !wordsLine[count].Equals(' '))
        {
            voiceSource.PlayOneShot(voice_sampleC);
        }
        else
        {
            voiceSource.Pause();
        }
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// The same steps as voiceColonel, using the skunk clip.
    /// </summary>
    IEnumerator voiceSkunk()
    {
        wordsLine = manager.textLines[manager.currentLine].ToCharArray();
        timerVoice += Time.deltaTime;

        if (timerVoice > 0.05)
        {
            timerVoice = 0;
            count += 1;
        }

        if (count < wordsLine.Length && !wordsLine[count].Equals(' '))
        {
            voiceSource.PlayOneShot(voice_sampleS);
        }
        else
        {
            voiceSource.Pause();
        }

        yield return new WaitForSeconds(1);
    }
}
