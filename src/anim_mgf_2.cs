/*
 * Runs the second codec conversation with a TextBoxManager2 while HeroBehaviorMGF.Codec2On is set.
 * The timing is the same as the first codec: the box and portraits appear after one second, and
 * the text and talking animations start a second later. Each frame while a line is voiced, Update
 * picks the speaker from currentLine and starts a coroutine that advances count through the line's
 * characters, playing a blip per non-space character. Past endAtLine the box and portraits close
 * and HeroBehaviorMGF.OnPause2 is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class anim_mgf_2 : MonoBehaviour 
{
	//anim
	Animator anim;

	//bool
	public bool codecOn, codecoOff;

	//timer
	float timer;
	float tmr;

	//text
	public GameObject codec_colon1, codec_sk1, Text_Skunk, Text_Colonel, Skip_Text;
	private HeroBehaviorMGF player;
	public TextBoxManager2 manager;

	//voice
	public AudioClip voice_sampleC, voice_sampleS;
	public AudioSource voiceSource;
	/// <summary>
	/// Character index into wordsLine; the coroutines advance it, and Update resets it to 0 at the
	/// end of each line's voice.
	/// </summary>
	public int count;
	public float timerVoice;
	 
	public char[] wordsLine;

	//method
	void Start () 
	{
		player=GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviorMGF>();
		manager = FindObjectOfType<TextBoxManager2>();
		anim = GetComponent<Animator>();

		timer=0;	
		tmr=0;
		codec_colon1.SetActive(false);
		codec_sk1.SetActive(false);

		Text_Skunk.SetActive(false);
		Text_Colonel.SetActive(false);
		Skip_Text.SetActive(false);

		// All codec flags, including Codec4On, start cleared so nothing plays until one is set.
		elevator_anim_sc.Codec3On=false;
		HeroBehaviorMGF.Codec2On=false;
		HeroBehaviorMGF.Codec1On=false;
		HeroBehaviorMGF.Codec4On = false;
	}
	void Update () 
	{

		if(HeroBehaviorMGF.Codec2On==true)
		{

			manager.textfile.name = "codec_2";
			timer+=Time.deltaTime;

			if(timer>=1)
			{
				manager.isActiveTextBox = true;
				manager.EnableTextBox();
				codec_colon1.SetActive(true);
				codec_sk1.SetActive(true);
				manager.theText.enabled = false;

				tmr+=Time.deltaTime;
					// With tmr below 1 the text stays disabled, so the box opens empty for a
					// second.
					if(tmr>=1)
					{
						manager.theText.enabled = true;
						Text_Skunk.SetActive(true);
						Text_Colonel.SetActive(false);
					}
					if(tmr>=3)
					{
						Skip_Text.SetActive(true);
					}


				if(manager.currentLine == 7 || manager.currentLine == 8 || manager.currentLine == 10 || manager.currentLine == 11)
				{
					if(tmr>=1)
					{
						codec_sk1.GetComponent<Animator>().SetBool("SkunkTalk",true);
						codec_colon1.GetComponent<Animator>().SetBool("ColonelTalk",false);

						voiceSource.clip = voice_sampleS;
						StopCoroutine(voiceColonel());

						// VoiceOff stays set after a line finishes, so this only starts a
						// coroutine again once the manager clears VoiceOff.
						if(count<=wordsLine.Length && !manager.VoiceOff)
						{
							StartCoroutine(voiceSkunk());
							manager.VoiceOn = true;
						}
						if(count >=wordsLine.Length)
						{
							voiceSource.Pause();	
							manager.VoiceOff = true;
							manager.VoiceOn = false;
							count = 0;
						}
					} 
				}else

				if(manager.currentLine <= manager.endAtLine && tmr>=1)
				{
					codec_colon1.GetComponent<Animator>().SetBool("ColonelTalk",true);
					codec_sk1.GetComponent<Animator>().SetBool("SkunkTalk",false);
					Text_Skunk.SetActive(false);
					Text_Colonel.SetActive(true);

					voiceSource.clip = voice_sampleC;
					StopCoroutine(voiceSkunk());

					if(count<=wordsLine.Length && !manager.VoiceOff)
					{
						StartCoroutine(voiceColonel());
						manager.VoiceOn = true;
					}
					if(count >=wordsLine.Length)
					{
						voiceSource.Pause();	
						manager.VoiceOff = true;
						manager.VoiceOn = false;
						count = 0;
					}
				}

				// currentLine beyond endAtLine means the conversation is over, so the box and
				// portraits close.
				if(manager.currentLine>manager.endAtLine)
				{
					manager.DisableTextBox();
					codec_colon1.SetActive(false);
					codec_sk1.SetActive(false);
					StopCoroutine(voiceColonel());
					StopCoroutine(voiceSkunk());
					HeroBehaviorMGF.OnPause2=false;
				}
			}
		}
	}
	/// <summary>
	/// Rereads the current line each call, so wordsLine follows currentLine. Blips are spaced by
	/// the 0.05 s threshold on the accumulated frame time, not by the one-second yield, because a
	/// new coroutine is started every frame.
	/// </summary>
	IEnumerator voiceColonel()
	{
		wordsLine = manager.textLines[manager.currentLine].ToCharArray();
			
		timerVoice+=Time.deltaTime;

		if(timerVoice > 0.05f)
		{
			timerVoice=0;
			count+=1;
		}

		if(count<wordsLine.Length && !wordsLine[count].Equals(' '))
		{
			voiceSource.PlayOneShot(voice_sampleC);
		}
		else
		{
			voiceSource.Pause();
		}
			
		yield return new WaitForSeconds(1);
	}IEnumerator voiceSkunk()
	{
		wordsLine = manager.textLines[manager.currentLine].ToCharArray();
			
		timerVoice+=Time.deltaTime;

		if(timerVoice > 0.05f)
		{
			timerVoice=0;
			count+=1;
		}

		if(count<wordsLine.Length && !wordsLine[count].Equals(' '))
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
