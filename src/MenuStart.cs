using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Intro sequence for the menu scene; routes to language choice when no language was picked, and
/// enables the menu when the intro ends or is skipped.
/// </summary>
public class MenuStart : MonoBehaviour {

	public Animator blackout;// анимация заднего фона
	public Animator logoAnim;// анимация логотипа
	private Animator startAnim;// аниация текста в начале
	public GameObject startBlack;// картинка в момент перезагрузки
	public Transform myCam;// камера
	private float tmr;// таймер для анимации
	public AudioSource audioSource;// аудио сорс для музыки
	public AudioClip shortTheme;// короткая версия темы
	public ZombieSelectButton selectButton;// выделитель кнопок

	void Start () {
		AudioListener.pause = false;// на всякий случай отключаем паузу
		if (PlayerPrefs.GetInt ("ChooseLanguage") != 1) {
			// return stops the rest of Start, since this scene is being replaced.
			SceneManager.LoadScene ("ChooseLanguage");// если мы не зашли в игру, проверяем, выбран ли язык, если нет, 
			//то выбираем его
			enabled = false;// Update reads what the rest of Start sets
			return;
		}
		// Set after the first intro of a session and cleared on quit or exit, so the full intro
		// plays once per launch.
		if (PlayerPrefs.GetInt ("Intro") == 1) {//если аниация изначально уже была воспроизведена, 
			//то ставим только шортс версию произведения и выключаем анимацию
			audioSource.clip = shortTheme;
			audioSource.Play ();
			setCam ();//ставим камеру в 0 0 -30
			// The menu stays disabled until end() enables it.
			end ();
			enabled = false;
			return;
		}
		blackout.gameObject.SetActive (true);
		blackout.SetBool ("Black", true);
		blackout.SetBool ("Moment", true);
		// All step times below count from this moment, 0.1 s after Start.
		tmr = Time.time + .1f;
		startAnim = GetComponent<Animator> ();
		startBlack.SetActive (true);
	}

	void Update(){
		// GetButton repeats every held frame. end() destroys this object, so it runs once.
		if (Input.GetButton ("Skip") || Input.GetButton("Pause")) {//если игрок выхотел скипнуть анимацию, 
			setCam ();
			end ();
		}
		// Checked from the latest step down; only the first passed threshold fires each frame. The
		// intro ends 13.8 s after Start.
		if (tmr + 13.7f < Time.time)
			end ();
		else if (tmr + 13 < Time.time) {
			blackout.SetBool ("Black", false);
			setCam ();
		} else if (tmr + 9.5f < Time.time) {
			startAnim.SetBool ("Name", true);
		} else if (tmr + 8.7f < Time.time) {
			blackout.SetBool ("Black", true);
		} else if (tmr + 6.7f < Time.time) {
			startAnim.SetBool ("ElbeRia", true);
			logoAnim.SetBool ("Away",true);
		} else if (tmr + 5.2f < Time.time) {
			startAnim.SetBool ("ACE", true);
		} else if (tmr + 2.2f < Time.time) {
			logoAnim.SetBool ("Sacr", true);
		} else if (tmr + 1 < Time.time) {
			startAnim.SetBool ("Sacr", true);
		} else if (tmr < Time.time) {
			blackout.SetBool ("Black", false);
			blackout.SetBool ("Moment", false);
			startBlack.SetActive (false);
		}
	}

	//вывод всех нужных объектов в конце анимации
	private void end(){
		// Marks the intro as seen before enabling the menu, so a menu reload uses the short theme.
		PlayerPrefs.SetInt ("Intro", 1);
		FindObjectOfType<MainMenuScript> ().enabled = true;
		selectButton.enabled = true;
		Destroy (gameObject);
	}

	//ставим камеру в нужную точку
	private void setCam(){
		myCam.position = new Vector3 (0, 0, -30f);
	}
}
