/*
 * Runs a timed two-speaker dialogue, then a scripted outro that ends by loading the MGF_BOSS
 * scene. While TriggeredZoneMU.talking is true, Update waits one second and opens the
 * TextBoxManager3 box once. It then picks the speaker from manager.currentLine, switching the
 * Skunk/Colonel labels, the talk flags on the solid and liquid Animators, and which voice
 * coroutine it starts. The count, wordsLine and timerVoice fields carry the voice position from
 * frame to frame. manager.VoiceOn and VoiceOff record whether the current line is still being
 * voiced. Once currentLine passes endAtLine, tmr2 drives a fixed timeline of object activations.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class anim_talking_mgf_1 : MonoBehaviour
{
    private Animator animSolid;
    private Animator animLiquid;
    public bool codecOn;
    public bool codecoOff;
    /// <summary>
    /// timer counts from the moment talking turns true and gates the dialogue by one second. tmr
    /// counts from then on for the skip prompt, and tmr2 counts only after the last line, for the
    /// outro.
    /// </summary>
    private float timer = 0;
    private float tmr = 0;
    private float tmr2 = 0;
    public GameObject Text_Skunk;
    public GameObject Text_Colonel;
    public GameObject Skip_Text;
    public TextBoxManager3 manager;
    public GameObject liquid;
    public GameObject solid;
    public GameObject metalgear;
    public GameObject metalgear2;
    public GameObject coat;
    public GameObject coat2;
    public GameObject jump;
    public GameObject jump2;
    public GameObject mg_on;
    public AudioClip voice_sampleC;
    public AudioClip voice_sampleS;
    public AudioSource voiceSource;
    /// <summary>
    /// Static, so its value survives scene loads; Start puts it back to false. The outro sets it
    /// true during its first 1.5 seconds.
    /// </summary>
    public static bool liqJump = false;

    /// <summary>
    /// Index of the character being voiced in wordsLine. It is shared by both voices and is reset
    /// only when it reaches the line length or when Fire is pressed.
    /// </summary>
    public int count = 0;
    public float timerVoice = 0;
    public char[] wordsLine;
    public static bool EndOfCodec1 = false;
    bool isStart = false;

    // Use this for initialization
    void Start()
    {
        manager = Object.FindObjectOfType<TextBoxManager3>();
        animSolid = solid.GetComponent<Animator>();
        animLiquid = liquid.GetComponent<Animator>();
        timer = 0;
        tmr = 0;
        tmr2 = 0;
        // Every outro prop starts hidden. metalgear is the one shown until the swap to metalgear2
        // seven seconds into the outro.
        Text_Skunk.SetActive(false);
        Text_Colonel.SetActive(false);
        Skip_Text.SetActive(false);
        coat.SetActive(false);
        coat2.SetActive(false);
        mg_on.SetActive(false);
        jump.SetActive(false);
        jump2.SetActive(false);
        metalgear.SetActive(true);
        metalgear2.SetActive(false);

        liqJump = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (TriggeredZoneMU.talking == true)
        {
            // Pressing Fire rewinds the voice to the first character, so a newly shown line is
            // voiced from its start.
            if (Input.GetButtonDown("Fire"))
            {
                count = 0;
            }
            timer += Time.deltaTime;
            if (timer >= 1)
            {
                // isStart makes the box open only on the first frame past the delay. Later frames
                // only re-enable the text.
                if (!isStart)
                {
                    manager.isActiveTextBox = true;
                    manager.EnableTextBox();
                    manager.theText.enabled = false;
                    isStart = true;
                }
                tmr += Time.deltaTime;
                manager.theText.enabled = true;
                Text_Skunk.SetActive(true);
                Text_Colonel.SetActive(false);

                // tmr begins at the same moment as the dialogue, so the skip prompt appears three
                // seconds after the box opens.
                if (tmr >= 3)
                {
                    Skip_Text.SetActive(true);
                }

                // These line indices are spoken by the Skunk side; every other index up to
                // endAtLine is the Colonel. Changing the script's line order means changing this
                // list.
                if (manager.currentLine == 1 || manager.currentLine == 3 || manager.currentLine == 5
                    || manager.currentLine == 8 || manager.currentLine == 12 || manager.currentLine == 13
                    || manager.currentLine == 14 || manager.currentLine == 20 || manager.currentLine == 23
                    || manager.currentLine == 25)
                {
                    if (timer >= 1)
                    {
                        Text_Skunk.SetActive(true);
                        Text_Colonel.SetActive(false);
                        animLiquid.SetBool("Talk", false);
                        animSolid.SetBool("talk", true);
                        voiceSource.clip = voice_sampleS;
                        StopCoroutine(voiceColonel());
                        // wordsLine here still holds the line loaded by the previous coroutine
                        // run. For an 8-character line such as "Hi there", the sample sounds at
                        // indices 0, 1 and 3 to 7 and pauses on the space at 2. When count reaches
                        // 8, the block below pauses the source, sets VoiceOff and rewinds count,
                        // so nothing plays until VoiceOff is false again.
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
                else if (manager.currentLine <= manager.endAtLine)
                {
                    if (timer >= 1)
                    {
                        animLiquid.SetBool("Talk", true);
                        Text_Skunk.SetActive(false);
                        Text_Colonel.SetActive(true);
                        animSolid.SetBool("talk", false);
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

                }
                // The outro is a list of thresholds checked from the latest down, so exactly one
                // branch runs per frame. Objects switched on stay on because nothing here turns
                // them off. For example, at tmr2 = 3.5 only coat is set, while coat2 and jump
                // remain active from earlier frames.
                if (manager.currentLine > manager.endAtLine)
                {
                    tmr2 += Time.deltaTime;
                    if (tmr2 > 9.2f)
                    {
                        // OnPause is cleared before the boss scene loads. This branch repeats on
                        // every frame after 9.2 seconds until the new scene replaces this one.
                        HeroBehaviorMGF.OnPause = false;
                        SceneManager.LoadScene("MGF_BOSS");
                    }
                    else if (tmr2 > 7f)
                    {
                        liquid.SetActive(false);
                        metalgear.SetActive(false);
                        metalgear2.SetActive(true);
                    }
                    else if (tmr2 > 5.5f)
                    {
                        mg_on.SetActive(true);
                    }
                    else if (tmr2 > 5.3f)
                    {
                        jump2.SetActive(true);
                    }
                    else if (tmr2 > 3f)
                    {
                        coat.SetActive(true);
                    }
                    else if (tmr2 > 2.9f)
                    {
                        jump.SetActive(true);
                    }
                    else if (tmr2 > 1.5f)
                    {
                        coat2.SetActive(true);
                    }
                    else
                    {
                        // For the first 1.5 seconds this runs each frame: it closes the box, stops
                        // both talk animations, starts Liquid's CoatOff animation and raises
                        // liqJump.
                        manager.DisableTextBox();
                        StopCoroutine(voiceColonel());
                        StopCoroutine(voiceSkunk());
                        animLiquid.SetBool("Talk", false);
                        animLiquid.SetBool("CoatOff", true);
                        solid.GetComponent<Animator>().SetBool("talk", false);

                        liqJump = true;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Update starts this anew on each frame that passes the voice check, and its whole body runs
    /// at once up to the yield. It reloads wordsLine from the current line, adds the frame time to
    /// timerVoice, and advances count once more than 0.05 s has built up. At a steady 0.02 s per
    /// frame, the third call reaches 0.06 and moves count up by one. The sample then plays once per
    /// call unless count is past the end or on a space, in which case the source is paused.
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
        // Nothing follows this wait, so it only keeps the coroutine alive for a second after its
        // work is done.
        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// Same steps as voiceColonel, but plays voice_sampleS.
    /// </summary>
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
