using UnityEngine;
using UnityEngine.SceneManagement;

// скрипт для окончания второго уровня с помехами
public class NoiseWeirdScript : MonoBehaviour {

	private AudioSource audioSource;
	public AudioSource musicSource;
	private bool isVolDone;
	private float tmr;

	public float finishVolume;
	public AudioClip turnOffSound;

	private HeroBehavior player;

	void Start () {
		// The player cannot pause during this ending.
		FindObjectOfType<ZombieMain2Pause>().isPauseEnable = false;
		musicSource.volume = 0f;
		player = FindObjectOfType<HeroBehavior> ();
		// The level is reset before control is taken away, so the restart does not hand control
		// back.
		FindObjectOfType<pauseScript>().Restart ();//обновление уровня
		player.isNotEnable = true;//отключить контроль над персонажем
		audioSource = GetComponent<AudioSource> ();
		tmr = Time.time;
	}

	void Update () {
		if (!isVolDone) {
			// The ratio passes 1 after 2 s, and Lerp clamps it, so the volume rises to
			// finishVolume and stays there.
			audioSource.volume = Mathf.Lerp (0, finishVolume, (Time.time - tmr) / 2);
		}//медленно восстановить волли в игровых звуков за 2 секунды
		else {
			// tmr is 1 s ahead, so the factor falls from 1 to 0 over that second and stays at 0.
			audioSource.volume = Mathf.Lerp (0, finishVolume, tmr - Time.time);
		} //очень быстро отключить волли игровых звуков (за 1 секунду)
	}

	public void playTurnOff(){//проиграть звук выключения и начать затухание
		audioSource.PlayOneShot (turnOffSound);
		isVolDone = true;
		// Reuses tmr as the fade end time.
		tmr = Time.time + 1;
	}

	public void loadNextLevel(){//закончить уровень
		SceneManager.LoadScene ("Zombie_Quest");
	}
}
