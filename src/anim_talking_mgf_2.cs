/*
 * Runs the boss-zone dialogue once. While TriggeredZoneBoss.talking is true and endOfTalk2 is
 * still false, it pauses the hero and, after one second, shows the TextBoxManager2 box. It picks
 * Skunk or Colonel from manager.currentLine, sets the talk flags on the liquid and solid
 * Animators, and voices the line through a per-frame coroutine, tracked by count, wordsLine and
 * timerVoice. Once the last line is passed, it closes the box, unpauses the hero, shows tmrexp and
 * sets the static endOfTalk2, which ends this dialogue and is what anim_talking_mgf_3 waits for.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class anim_talking_mgf_2 : MonoBehaviour
{
    private Animator anim;
    public bool codecOn;
    public bool codecoOff;
    private float timer = 0;
    private float tmr = 0;
    private float tmr2 = 0;
    public GameObject Text_Skunk;
    public GameObject Text_Colonel;
    public GameObject Skip_Text;
    public GameObject liquid;
    public GameObject solid;
    public TextBoxManager2 manager;
	public GameObject tmrexp;
    /// <summary>
    /// Static, so it outlives scene loads. Start clears it; without that, a reloaded scene would
    /// skip this dialogue.
    /// </summary>
    public static bool endOfTalk2 = false;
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
        manager = Object.FindObjectOfType<TextBoxManager2>();
        anim = GetComponent<Animator>();
        timer = 0;
        tmr = 0;
        tmr2 = 0;
        Text_Skunk.SetActive(false);
        Text_Colonel.SetActive(false);
        Skip_Text.SetActive(false);
        HeroBehaviorMGF.OnPause = false;
		tmrexp.SetActive(false);
		endOfTalk2 = false;
    }

    // Update is called once per frame
    void Update()
    {
		// Checked on every frame, independent of the dialogue. Once farted is true, tmrexp is
		// forced hidden even after the end block has shown it.
		if(liquid_after_boss.farted == true)
    {
			tmrexp.SetActive(false);
		}

        if (TriggeredZoneBoss.talking == true && endOfTalk2 == false)
        {
            // Set on each frame of the dialogue, so the hero stays paused until the end block
            // clears it.
            HeroBehaviorMGF.OnPause = true;
			
            timer += Time.deltaTime;
            if (timer >= 1)
            {
                // Unlike the first codec, the box is re-enabled on every frame past the one-second
                // delay. The text ends each frame enabled.
                manager.isActiveTextBox = true;
                manager.EnableTextBox();
                manager.theText.enabled = false;
                tmr += Time.deltaTime;
                manager.theText.enabled = true;
                Text_Skunk.SetActive(true);
                Text_Colonel.SetActive(false);
                if (tmr >= 3)
                {
                    Skip_Text.SetActive(true);
                }

                if (manager.currentLine == 3 || manager.currentLine == 7 || manager.currentLine == 9 || manager.currentLine == 12)
                {
                    if (timer >= 1)
                    {
                        Text_Skunk.SetActive(true);
                        Text_Colonel.SetActive(false);
                        liquid.GetComponent<Animator>().SetBool("talk", false);
                        solid.GetComponent<Animator>().SetBool("talk", true);
                        voiceSource.clip = voice_sampleS;
                        StopCoroutine(voiceColonel());
                        // Voicing restarts each frame while count has not passed the length of the
                        // line last loaded and VoiceOff is false. Reaching the length pauses the
                        // source, sets VoiceOff and resets count to 0.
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
                        Text_Skunk.SetActive(false);
                        Text_Colonel.SetActive(true);
                        liquid.GetComponent<Animator>().SetBool("talk", true);
                        solid.GetComponent<Animator>().SetBool("talk", false);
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
                else if (manager.currentLine > manager.endAtLine)
                {
                    // Runs only once in practice, because setting endOfTalk2 closes the outer
                    // condition on the next frame.
                    manager.DisableTextBox();
                    StopCoroutine(voiceColonel());
                    StopCoroutine(voiceSkunk());
                    liquid.GetComponent<Animator>().SetBool("talk", false);
                    solid.GetComponent<Animator>().SetBool("talk", false);
                    HeroBehaviorMGF.OnPause = false;
					endOfTalk2 =true;
					tmrexp.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Started by Update on each frame that passes the voice check, and runs to the yield at once.
    /// It reloads the current line, advances count by one after more than 0.05 s of accumulated
    /// frame time, and plays one sample per call unless the character at count is a space or past
    /// the end. The final one-second wait does nothing further.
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
    /// <summary>
    /// Same as voiceColonel, with voice_sampleS.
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
        }else {
            voiceSource.Pause();
        }
        yield return new WaitForSeconds(1f);
    }
}
