using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class anim_talking_mgf_3 : MonoBehaviour
{
    private Animator anim;
    public bool codecOn;
    public bool codecoOff;
    private float timer = 0;
    private float tmr = 0;
    private float tmr2 = 0;
    public GameObject Text_Colonel;
    public GameObject Skip_Text;
    public GameObject liquid;
    public GameObject solid;
    public GameObject blackbg;
    public TextBoxManager4 manager;
    /// <summary>
    /// Static flag read by anim_talking_mgf_3_dop. It is set here each frame once farted is true.
    /// </summary>
    public static bool Perdsay;
    public AudioClip voice_sampleC;
    public AudioClip voice_sampleS;
    public AudioSource voiceSource;

    public int count = 0;
    public float timerVoice = 0;
    public char[] wordsLine;

    // Use this for initialization
    void Start()
    {
        manager = Object.FindObjectOfType<TextBoxManager4>();
        anim = GetComponent<Animator>();
        timer = 0;
        tmr = 0;
        tmr2 = 0;
        Text_Colonel.SetActive(false);
        Skip_Text.SetActive(false);
        HeroBehaviorMGF.OnPause = false;
        blackbg.SetActive(false);
        // Both statics are reset so that a fresh scene starts with the dialogue live and no fart
        // state carried over.
        Perdsay = false;
        liquid_after_boss.farted = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame once farted is true: it keeps the box closed and holds the fart
        // animation, and the dialogue below is skipped.
        if (liquid_after_boss.farted == true)

        {
            liquid.GetComponent<Animator>().SetBool("talk", false);
            liquid.GetComponent<Animator>().SetBool("fart", true);
            Perdsay = true;
            manager.DisableTextBox();
        }
        // The second condition is the body of the first, so both must hold for the timer to
        // advance.
        if (anim_talking_mgf_2.endOfTalk2 == true)
            if (liquid_after_boss.farted == false)
            {
                timer += Time.deltaTime;

                if (timer >= 2)
                {
                    manager.isActiveTextBox = true;
                    manager.EnableTextBox();
                    manager.theText.enabled = false;
                    manager.theText.enabled = true;
                    Text_Colonel.SetActive(true);

                    if (Timer_For_EXP.endOfTimer == false && liquid_after_boss.farted == false)
                    {
                        // During the timed phase these lines only show the Colonel and backdrop.
                        // No voice coroutine is started.
                        if (manager.currentLine == 0 || manager.currentLine == 2 || manager.currentLine == 4)
                        {
                            if (timer >= 2)
                            {
                                Text_Colonel.SetActive(true);
                                blackbg.SetActive(true);
                                liquid.GetComponent<Animator>().SetBool("talk", true);
                            }
                        }
                        else if (timer >= 2 && manager.currentLine < manager.endAtLine)
                        {
                            Text_Colonel.SetActive(false);
                            blackbg.SetActive(false);
                            liquid.GetComponent<Animator>().SetBool("talk", false);
                            StopCoroutine(voiceColonel());
                        }
                    }
                    else if (Timer_For_EXP.endOfTimer == true && liquid_after_boss.farted == false)
                    {
                        // tmr advances only in this phase, so the skip prompt appears three
                        // seconds after the timer has ended.
                        tmr += Time.deltaTime;
                        HeroBehaviorMGF.OnPause = true;
                        if (tmr >= 3)
                        {
                            Skip_Text.SetActive(true);
                        }

                        // After the timer ends, the dialogue from line 6 to the last line is voiced.
                        // The other lines turn Liquid green and open the way.
                        if (manager.currentLine >= 6 && manager.currentLine <= manager.endAtLine && liquid_after_boss.farted == false)
                        {
                            if (timer >= 2)
                            {
                                Text_Colonel.SetActive(true);
                                blackbg.SetActive(true);
                                liquid.GetComponent<Animator>().SetBool("talk", true);
                                voiceSource.clip = voice_sampleC;
                                StopCoroutine(voiceSkunk());
                                // Same voice check as the other codecs: it restarts each frame
                                // until count reaches the line length, then pauses, sets VoiceOff
                                // and resets count.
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
                        else if (timer >= 2)
                        {
                            Text_Colonel.SetActive(false);
                            blackbg.SetActive(false);
                            liquid.GetComponent<Animator>().SetBool("talk", false);
                            liquid.GetComponent<Animator>().SetBool("green", true);
                            liquid_after_boss.OpenWay = true;
                            StopCoroutine(voiceColonel());
                        }
                    }

                    // After the last line the box closes and the hero is unpaused. This repeats on
                    // later frames while the outer conditions hold.
                    if (manager.currentLine > manager.endAtLine)
                    {
                        manager.DisableTextBox();
                        StopCoroutine(voiceColonel());
                        StopCoroutine(voiceSkunk());
                        liquid.GetComponent<Animator>().SetBool("talk", false);
                        HeroBehaviorMGF.OnPause = false;
                    }
                }
            }
    }
    /// <summary>
    /// Started anew by Update on each voiced frame and runs to its yield at once. It reloads the
    /// current line, advances count after more than 0.05 s of accumulated frame time, and plays one
    /// sample per call unless the character at count is a space or past the end.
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
