using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Main menu controller: a horizontally sliding row of stage buttons, locked "?" placeholders,
/// arrow navigation, and scene loading with a transition.
/// </summary>
public class MainMenuScript : MonoBehaviour {

	public GameObject[] buttons;
	public GameObject[] unknownButtons;
	public GameObject[] arrowButtons;// стрелочки справа и слева
	private List<Button> currentButtons;// список текущих кнопок (открытых или с вопросом)

	public Button fartification, exitButton, settingsButton;
	private Navigation navigationExit, navigationSettings;// отдельные классы навигации

	private Transform mainMenu;

	private Vector3 startPoint, finishPoint;
	public float swapSpeed;
	private float lerpTimeSwap;
	public GameObject saverScreen;// чтобы не мешать во время перехода

	public GameObject arrows;

	public GameObject loadscreen;// картинка перехода
	public GameObject settingsScreen;// картинка настроек
	public GameObject exitScreen;// картинка выхода
	public GameObject credits;// картинка титров
	public GameObject zombieScreen;// картинка раультата Зомби
	public GameObject mgfScreen;// картинка результата MGF
	public GameObject notification;// окошко с сообщением, когда мы не можем зайти на уровень

	public Animator gg;// анимация черного экрана
	public Animator load;// анимация загрузки

	/// <summary>
	/// One slide step in world units. Two steps from 0 reach about -5.77, matching the -5.5 to -5.8
	/// window checked in Update.
	/// </summary>
	public double swapLength = 2.883;// расстояние смены
	private ZombieSelectButton selectButton;// менеджер кнопок

	private float tmr;// таймер
	private bool isSwap, isRightSwap, isLeftSwap;// переменные проверки на перемещение в стороны
	private bool isLoadScene, isNotification;// переменные проверки на перемещение в другую сцену и показ сообщения


	private string loadScene;// загружаемая сцена


	void Start () {
		// Set before any scene change, so the next level scene knows it has to check the overall
		// score.
		openBoostersStageMainScript.isCheck = true;//  чтобы проверить MainGameScore, нужно перейти в сцену
		selectButton = GetComponent<ZombieSelectButton> ();
		currentButtons = new List<Button> ();
		mainMenu = transform;
		// Must run before the navigation setup, because Update reads currentButtons by index.
		checkAllButtons ();//сначала проверяем все кнопки

		navigationSettings = settingsButton.navigation;
		navigationExit = exitButton.navigation;
		// Down from Exit leads to the first level button, so keyboard or pad navigation cannot
		// leave the menu row.
		navigationExit.selectOnDown = fartification;// это чтобы нельзя было спуститься с кнопки выхода и настроек
		exitButton.navigation = navigationExit;
	}

	void Update () {
		if (isSwap) {
			// lerpTimeSwap grows by swapSpeed per second. The slide lasts 1/swapSpeed seconds and
			// ends exactly on finishPoint once the value reaches 1.
			if (translateToPoint (mainMenu, startPoint, finishPoint, lerpTimeSwap += swapSpeed * Time.deltaTime)) {//сдвигаем меню

				// Position windows stand for slot 0, 1 and 2. Each picks the arrow to focus and
				// where Down from Exit/Settings leads.
				if (mainMenu.position.x < .5f && mainMenu.position.x > -.5f) {//если сдвинуло на 0
					selectButton.selectButton (arrowButtons [0]);//выделить кнопку mgf
					navigationExit.selectOnDown = fartification;// обновить навигацию из-за открывшихся кнопок
					exitButton.navigation = navigationExit;
					navigationSettings.selectOnDown = fartification;
					settingsButton.navigation = navigationSettings;
				}
				if (mainMenu.position.x < -2.8 && mainMenu.position.x > -2.9) {//если сдвинуло на -2.85
					if (isRightSwap) {//если сдвинулось вправо, то выделить правую стрелку
						selectButton.selectButton (arrowButtons [1]);
					} else if (isLeftSwap) {//если сдвинулось влево, то выделить левую стрелку
						selectButton.selectButton (arrowButtons [2]);
					}
					// Index 1 is the MGS entry, either the open button or its placeholder.
					// checkAllButtons must have added all four entries.
					navigationExit.selectOnDown = currentButtons [1];// обновить навигацию из-за открывшихся кнопок
					exitButton.navigation = navigationExit;

					navigationSettings.selectOnDown = currentButtons [1];
					settingsButton.navigation = navigationSettings;
				}
				if (mainMenu.position.x < -5.5f && mainMenu.position.x > -5.8f) {//если сдвинуло на -5.7
					selectButton.selectButton (arrowButtons [3]);//выделить кнопку zombie

					// Index 3 is the Zombie entry.
					navigationExit.selectOnDown = currentButtons [3];// обновить навигацию из-за открывшихся кнопок
					exitButton.navigation = navigationExit;

					navigationSettings.selectOnDown = currentButtons [3];
					settingsButton.navigation = navigationSettings;
				}
				isLeftSwap = false;//всё отключить
				isRightSwap = false;
				// The blocker stays up during a slide so clicks cannot start a second slide or
				// load a level mid-move.
				saverScreen.SetActive (false);//отключить преграду
				isSwap = false;
				lerpTimeSwap = 0;
				arrows.SetActive (true);//включить стрелочки

			}
		} else {
			if (isLoadScene) {//если сдвиг закончен и сцена открыта

				// Waits for the 1.1 s set in levelSelected, so the load and blink animations play
				// before the scene switch.
				if (tmr < Time.time) {//показать картинку перехода
					loadscreen.SetActive (true);
					SceneManager.LoadScene (loadScene);
				}
			}
		}
		// Shares tmr with the scene-load timer. Starting a load while a notice is shown moves the
		// notice's timeout as well.
		if (isNotification && Time.time > tmr) {//скрыть окошко сообщения
			notification.SetActive (false);
			isNotification = false;
		}
	}

	/// <summary>
	/// The order matters: it fills currentButtons at indices 0-3 in the same order as the button
	/// arrays.
	/// </summary>
	public void checkAllButtons(){
		checkButtons ("FlyOpen", 0);//проверка на открытие кнопки Fly
		checkButtons ("MGSOpen", 1);//проверка на открытие кнопки Mission Gone Serious
		checkButtons ("QuestOpen", 2);//проверка на открытие кнопки Quest
		checkButtons ("ZombieOpen", 3);//проверка на открытие кнопки Zombie
	}
		
	//первая переменная - это playerPrefs, где хранится информация об открытии уровня,
	//вторая переменная - это номер кнопки, которая будет открыта
	private void checkButtons(string prefsStr , int butNum){
		if (PlayerPrefs.GetInt (prefsStr) == 1) {//если основная кнопка открыта
			buttons [butNum].SetActive (true);//то включаем
			unknownButtons [butNum].SetActive (false);//выключаем кнопку с вопросом
			Button arrowButton = arrowButtons [butNum].GetComponent<Button> ();
			Navigation arrowNavigation = arrowButton.navigation;
			// Arrows alternate sides, so even slots link to the button on the left and odd slots
			// to the one on the right.
			if (butNum % 2 == 0) {//из-за смены сторон стрелок, назначаем им кнопки, которые будут ими выбраны
				arrowNavigation.selectOnLeft = buttons [butNum].GetComponent<Button> ();
			} else {
				arrowNavigation.selectOnRight = buttons [butNum].GetComponent<Button> ();
			}
			arrowButton.navigation = arrowNavigation;
			// Every call appends one entry. Calling this again without clearing the list adds a
			// second set after the first four.
			currentButtons.Add (buttons [butNum].GetComponent<Button> ());//добавляем в список currentButtons(текущих кнопок), кнопку, которая навигируется сверху
		}
		else{
			currentButtons.Add (unknownButtons[butNum].GetComponent<Button>());//иначе, добавляем кнопку с вопросом
		}
	}

	public void swapRight(){//сдвиг вправо
		isRightSwap = true;
		// Moving the row left brings the stages to the right into view.
		finishPoint = new Vector3 ((float)(mainMenu.position.x - swapLength), mainMenu.position.y);
		swapStart ();
	}

	public void swapLeft(){//сдвиг влево
		isLeftSwap = true;
		finishPoint = new Vector3 ((float)(mainMenu.position.x + swapLength), mainMenu.position.y);
		swapStart ();
	}

	private void swapStart(){
		saverScreen.SetActive (true);
		arrows.SetActive (false);
		// The slide starts from the current position, so the target is always one swapLength away
		// from where the row stands.
		startPoint = mainMenu.position;
		isSwap = true;
	}

	// перемещение объекта в определённую точку
	private bool translateToPoint(Transform transObj, Vector3 startPoint, Vector3 point, float lerpTime){
		transObj.position = Vector3.Lerp (startPoint, point, lerpTime);
		// Exact equality holds once lerpTime reaches 1, because Lerp clamps to the end point.
		if (transObj.position == point) {
			// Only assigns the local parameter and has no effect outside.
			startPoint = new Vector3 ();
			return true;
		}
		return false;
	}

	public void buttonExit(){//включить картинку выхода
		exitScreen.SetActive (true);
	}

	public void submitExit(){//если подтвердили выход
		// The full intro plays again on the next launch.
		PlayerPrefs.SetInt ("Intro", 0);
		Application.Quit ();
	}

	public void cancelExit(){//если не подтвердили выход
		exitScreen.SetActive (false);
		selectButton.selectButton (exitButton.gameObject);
	}

	public void buttonCredits(){//открыть титры
		credits.SetActive (true);
	}

	public void buttonFartification(){//открыть уровень 1
		// Fartification's scene is named "test".
		loadScene = "test";
		levelSelected ();
	}

	public void buttonFly(){//открыть уровень 2
		loadScene = "FlyStart";
		levelSelected ();
	}

	public void openScene(string sceneName){//открыть указанную сцену
		loadScene = sceneName;
		levelSelected ();
	}

	public void buttonMGS(){//открыть уровень 3
		// MGS and Zombie open their result screens first instead of loading a scene directly.
		mgfScreen.SetActive (true);
	}

	public void buttonZombie(){//открыть уровень 4
		zombieScreen.SetActive (true);
	}

	public void buttonQuest(){//открыть уровень 5
		loadScene = "Zombie_Quest";
		levelSelected ();
	}

	private void levelSelected(){// если уровень выбран, открыть его с помощью анимации перехода
		saverScreen.SetActive (true);
		// 1.1 s for the transition animation before Update loads the scene.
		tmr = Time.time + 1.1f;
		isLoadScene = true;
		load.SetBool ("Load", true);
		gg.SetBool ("Blink", true);
	}

	public void buttonSettings(){//открыть настройки
		settingsScreen.SetActive (true);
	}

	/// <summary>
	/// Called with both language variants. The text is chosen from the "Rus" setting at the time of
	/// the click.
	/// </summary>
	public void buttonUnknown(Text text, string str, string strRus){// если кнопка ещё заблокирована, оькрыть окошко с причиной блокировки
		if (PlayerPrefs.GetInt ("Rus") == 1) {
			text.text = strRus;
		} else {
			text.text = str;
		}
		notification.SetActive (true);
		tmr = Time.time + 1;
		isNotification = true;
	}

	/// <summary>
	/// Stage unlocks only. The buttons refresh on the next checkAllButtons or menu load.
	/// </summary>
	public void openAllStages(){//открыть все уровни
		PlayerPrefs.SetInt ("FlyOpen", 1);
		PlayerPrefs.SetInt ("MGSOpen", 1);
		PlayerPrefs.SetInt ("QuestOpen", 1);
		PlayerPrefs.SetInt ("ZombieOpen", 1);
	}
}
