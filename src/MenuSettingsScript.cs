using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Settings screen: mute toggles saved to PlayerPrefs, progress reset, control help, and language
/// switching by reloading the menu.
/// </summary>
public class MenuSettingsScript : MonoBehaviour {

	public AudioSource audioSource;
	public Button muteSoundButton;
	public Button muteMusicButton;
	public GameObject resetDialog;
	public GameObject resetButton;
	public GameObject controlDialog;
	public GameObject settingsButton;
	public GameObject settingsScreen;
	public ZombieSelectButton selectButton;

	public Text musicText;
	public Text audioText;

	private string musicOff;
	private string musicOn;
	private string audioOff;
	private string audioOn;

	private bool isResetDialog;

	void Start () {//проверка на настайки языка
		// Labels are fixed in Start. A language change takes effect only after the "Menu" reload
		// done by setRusLanguage/setEngLanguage.
		if (PlayerPrefs.GetInt("Rus") == 1){
			musicOff = "Музыка: Выкл";
			musicOn = "Музыка: Вкл";
			audioOff = "Звук: Выкл";
			audioOn = "Звук: Вкл";
		}
		else{
			musicOff = "Music: Off";
			musicOn = "Music: On";
			audioOff = "Sounds: Off";
			audioOn = "Sounds: On";
		}
		// Applies the saved mute state right away, so it holds before the player opens settings.
		checkMuteMusic ();//проверка на настайки музыкии
		checkMuteAudio ();//проверка на настайки звуков
	}

	void Update(){
		// Pause closes an open dialog first, and only closes settings when no dialog is open.
		if (Input.GetButtonDown ("Pause")) {//если нажали паузу
			if (isResetDialog) {//если диалоговое окошко включено, отключить его
				closeResetDialog ();
			} else {//иначе, закрыть настройки
				backButton ();
			}
		}
	}
		
	//обработка включение/отключения музыки
	public void muteMusic(){
		//если были включены звуки, то отключить и наоборот
		PlayerPrefs.SetInt ("MusicMute", 1 - PlayerPrefs.GetInt ("MusicMute"));
		checkMuteMusic ();
	}

	private void checkMuteMusic(){
		if (PlayerPrefs.GetInt ("MusicMute") == 1) {
			// Only this source is muted. Other sounds follow the separate audio setting.
			audioSource.mute = true;
			buttonColor (muteMusicButton, true);
			musicText.text = musicOff;
		} else {
			audioSource.mute = false;
			buttonColor (muteMusicButton, false);
			musicText.text = musicOn;
		}
	}

	//обработка включение/отключения звуков
	public void muteAudio(){
		// Same 0/1 toggle as the music setting.
		PlayerPrefs.SetInt ("AudioMute", 1 - PlayerPrefs.GetInt ("AudioMute"));
		checkMuteAudio ();
	}

	//основные настройки всех звуков
	private void checkMuteAudio(){
		if (PlayerPrefs.GetInt ("AudioMute") == 1) {
			// Global volume, so this also covers the music source.
			AudioListener.volume = 0;
			buttonColor (muteSoundButton, true);
			audioText.text = audioOff;
		} else {
			AudioListener.volume = 1;
			buttonColor (muteSoundButton, false);
			audioText.text = audioOn;
		}
	}

	//покраска кнопки
	private void buttonColor(Button button, bool isMute){
		if (isMute) {//если звук выключен, тогда кнопка красится в цвет отключённой кнопки
			// Uses the button's disabled tint to mark muted without disabling the button itself.
			button.GetComponent<Image> ().color = button.colors.disabledColor;
		}
		else{//иначе в белый
			button.GetComponent<Image> ().color = Color.white;
		}
	}

	//если нажали кнопку обнуления прогресса
	public void resetProgressButton(){
		// Wipes every key, including language, mute and intro flags. The reload then goes through
		// the language choice scene again.
		PlayerPrefs.DeleteAll ();
		SceneManager.LoadScene ("Menu");
	}

	//возвращение в основное меню
	public void backButton(){
		selectButton.selectButton (settingsButton);
		settingsScreen.SetActive (false);
	}

	//открыть диалоговое окошко обнуления прогресса
	public void openResetDialog(){
		isResetDialog = true;
		resetDialog.SetActive (true);
	}

	//открыть диалоговое окошко для вывода управления 
	public void openControlDialog(){
		// Shares the isResetDialog flag, so Pause closes the control dialog the same way.
		isResetDialog = true;
		controlDialog.SetActive (true);
	}

	//закрыть все диалоговые окошки
	public void closeResetDialog(){
		// Closes both dialogs at once and returns focus to the reset button, even when the control
		// dialog was the one open.
		selectButton.selectButton (resetButton);
		resetDialog.SetActive (false);
		controlDialog.SetActive (false);
		isResetDialog = false;
	}

	//если нажать рус. язык, то поменять язык, если он уже не выбран
	public void setRusLanguage(){
		if (PlayerPrefs.GetInt ("Rus") != 1) {
			PlayerPrefs.SetInt ("Rus", 1);
			SceneManager.LoadScene ("Menu");
		}
	}

	//если нажать англ. язык, то поменять язык, если он уже не выбран
	public void setEngLanguage(){
		if (PlayerPrefs.GetInt ("Rus") == 1) {
			// English is the state where the key is absent, so deleting it matches the default
			// read of 0.
			PlayerPrefs.DeleteKey ("Rus");
			SceneManager.LoadScene ("Menu");
		}
	}
}
