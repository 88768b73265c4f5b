/*
 * Runs the third codec conversation while elevator_anim_sc.Codec3On is set, using the
 * TextBoxManager. The box and portraits appear after one second, and the text and talking
 * animations start a second later. Each frame, currentLine selects the Skunk or Colonel branch,
 * which sets the matching Animator bools and starts a coroutine that walks count through the line
 * and plays one-shot blips on non-space characters. After endAtLine it closes the box and, unlike
 * the other codecs, releases elevator_anim_sc's cantMove and elevatorStop flags, sets
 * RookiesAnimGo and clears HeroBehaviorMGF.OnPause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class anim_mgf_3 : MonoBehaviour 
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
	public TextBoxManager manager;

	//voice
	public AudioClip voice_sampleC, voice_sampleS;
	public AudioSource voiceSource;
	/// <summary>
	/// Position in wordsLine of the character being voiced; the Fire button and the end of each
	/// line both reset it to 0.
	/// </summary>
	public int count;
	public float timerVoice;
	 
	public char[] wordsLine;

	//method
	void Start () 
	{
		manager = FindObjectOfType<TextBoxManager>();
		anim = GetComponent<Animator>();

		timer=0;	
		tmr=0;
		codec_colon1.SetActive(false);
		codec_sk1.SetActive(false);

		Text_Skunk.SetActive(false);
		Text_Colonel.SetActive(false);
		Skip_Text.SetActive(false);


		// Clears the codec and animation flags at scene start so nothing runs before Codec3On is
		// set.
		HeroBehaviorMGF.RookiesAnimGo=false;
		elevator_anim_sc.Codec3On=false;
		HeroBehaviorMGF.Codec2On=false;
		HeroBehaviorMGF.Codec1On=false;
		HeroBehaviorMGF.Codec1On=false;
		HeroBehaviorMGF.Codec4On = false;
	}
	void Update () 
	{

		if(elevator_anim_sc.Codec3On==true)
		{
			// Pressing Fire sets count to 0, so voicing restarts from the first character of
			// whatever line is current.
			if(Input.GetButtonDown("Fire"))
			{
				count=0;
			}
			

			timer+=Time.deltaTime;

			// From here on the layout matches the other codecs: one second until the box opens,
			// then tmr times the text at 1 s and the skip hint at 3 s.
			if(timer>=1)
			{
				manager.isActiveTextBox = true;
				manager.EnableTextBox();
				codec_colon1.SetActive(true);
				codec_sk1.SetActive(true);
				manager.theText.enabled = false;

				tmr+=Time.deltaTime;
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


				// Skunk speaks lines 0, 2, 4, 7, 8 and 12; the Colonel speaks the other lines
				// up to endAtLine.
				if(manager.currentLine == 0 || manager.currentLine == 2 || manager.currentLine == 4 
				   || manager.currentLine == 7 || manager.currentLine == 8 || manager.currentLine == 12)
				{
					if(tmr>=1)
					{
						codec_sk1.GetComponent<Animator>().SetBool("SkunkTalk",true);
						codec_colon1.GetComponent<Animator>().SetBool("ColonelTalk",false);

						voiceSource.clip = voice_sampleS;
						StopCoroutine(voiceColonel());

						// count below or equal to the length and VoiceOff not set starts one voice
						// step this frame.
						if(count<=wordsLine.Length && !manager.VoiceOff)
						{
							StartCoroutine(voiceSkunk());
							manager.VoiceOn = true;
						}
						// Reaching the line's length pauses the source and sets VoiceOff, which
						// keeps new steps from starting.
						if(count >=wordsLine.Length)
						{
							voiceSource.Pause();	
							manager.VoiceOff = true;
							manager.VoiceOn = false;
							count = 0;
						}
					}
				}else

				if(tmr>=1 && manager.currentLine <=manager.endAtLine)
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

				// Runs every frame once the lines are exhausted, setting elevator_anim_sc's
				// movement flags.
				if(manager.currentLine>manager.endAtLine)
				{
					elevator_anim_sc.RookiesAnimGo=true;
					manager.DisableTextBox();
					codec_colon1.SetActive(false);
					codec_sk1.SetActive(false);
					StopCoroutine(voiceColonel());
					StopCoroutine(voiceSkunk());
					elevator_anim_sc.cantMove=false;
					elevator_anim_sc.elevatorStop=false;
					elevator_anim_sc.RookiesAnimGo=true;
					HeroBehaviorMGF.OnPause=false;
				}
			}
		}
	}
	/// <summary>
	/// One step per call: deltaTime builds up in timerVoice, count advances when more than 0.05 s
	/// has built up, and voice_sampleC plays for a non-space character, otherwise the source
	/// pauses.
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
		// Same step as voiceColonel but with Skunk's sample; both share count and timerVoice.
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
