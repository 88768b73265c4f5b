/*
 * Plays the first codec conversation while HeroBehaviorMGF.Codec1On is set. Update waits one
 * second before opening the TextBoxManager box and showing both portraits, then waits another
 * second before showing the text and the current speaker's talking animation and voice. Each frame
 * while a line is voiced, Update starts a coroutine that steps count through the current line's
 * characters and plays a blip for each non-space one. When currentLine passes endAtLine, the box
 * and portraits are hidden and HeroBehaviorMGF.OnPause is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class anim_mgf_1 : MonoBehaviour 
{
	//anim
	Animator anim;

	//bool
	public bool codecOn, codecoOff;
	public static bool EndOfCodec1 = false;

	//timer
	float timer;
	float tmr;

	//text
	public GameObject codec_colon1, codec_sk1, Text_Skunk, Text_Colonel, Skip_Text;
	public TextBoxManager manager;
	private HeroBehaviorMGF player;

	//voice
	public AudioClip voice_sampleC, voice_sampleS;
	public AudioSource voiceSource;
	/// <summary>
	/// Index of the character being voiced in wordsLine; both coroutines share it, and it returns
	/// to 0 once it reaches the line's length.
	/// </summary>
	public int count;
	public float timerVoice;
	 
	public char[] wordsLine;

	//method
	void Start () 
	{
		player=GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviorMGF>();
		manager = FindObjectOfType<TextBoxManager>();
		anim = GetComponent<Animator>();

		timer=0;	
		tmr=0;
		codec_colon1.SetActive(false);
		codec_sk1.SetActive(false);

		Text_Skunk.SetActive(false);
		Text_Colonel.SetActive(false);
		Skip_Text.SetActive(false);

		elevator_anim_sc.Codec3On=false;
		HeroBehaviorMGF.Codec2On=false;
		HeroBehaviorMGF.Codec1On=false;
	}
	void Update () 
	{

		if(HeroBehaviorMGF.Codec1On==true)
		{

			manager.textfile.name = "codec_1";
			timer+=Time.deltaTime;

			// timer and tmr are chained delays: after timer reaches 1 s the box opens, then tmr
			// shows the text at 1 s and the skip hint at 3 s.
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
						// This runs every frame once tmr reaches 1, so the Colonel branch below
						// must hide Text_Skunk again on each frame of its lines.
						Text_Skunk.SetActive(true);
						Text_Colonel.SetActive(false);
					}
					if(tmr>=3)
					{
						Skip_Text.SetActive(true);
					}


				if(manager.currentLine ==6)
				{
					if(tmr>1)
					{
						codec_sk1.GetComponent<Animator>().SetBool("SkunkTalk",true);
						codec_colon1.GetComponent<Animator>().SetBool("ColonelTalk",false);

						voiceSource.clip = voice_sampleS;
						StopCoroutine(voiceColonel());

						if(count<=wordsLine.Length && !manager.VoiceOff)
						{
							StartCoroutine(voiceSkunk());
							manager.VoiceOn = true;
						}
						// When count equals the length, both this block and the start above run in
						// the same frame; VoiceOff then keeps new coroutines from starting.
						if(count >=wordsLine.Length)
						{
							voiceSource.Pause();	
							manager.VoiceOff = true;
							manager.VoiceOn = false;
							count = 0;
						}
					} 
				}else

				if(tmr>1 && manager.currentLine<=manager.endAtLine)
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

				if(manager.currentLine>manager.endAtLine)
				{
					manager.DisableTextBox();
					codec_colon1.SetActive(false);
					codec_sk1.SetActive(false);
					StopCoroutine(voiceColonel());
					StopCoroutine(voiceSkunk());
					HeroBehaviorMGF.OnPause=false;
				}
			}
		}
	}
	/// <summary>
	/// Each call does a single step before its yield. It adds this frame's deltaTime to timerVoice
	/// and moves count on once more than 0.05 s has built up. It then plays voice_sampleC unless
	/// count is past the end or on a space, in which case it pauses the source.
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
