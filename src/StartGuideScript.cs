using UnityEngine;

//скрипт для работы со стартовым хелп меню
public class StartGuideScript : MonoBehaviour {

	public GameObject pauseUI;//UI паузы
	private ZombieMain2Pause pause;//скрипт паузы
	/// <summary>
	/// Ensures turnPause is called only once, on the first Update, after every Start has run.
	/// </summary>
	private bool isTurn;// проверка на то, была ли пауза включена или нет

	void Start () {
		pause = FindObjectOfType<ZombieMain2Pause> ();
	}
	
	void Update () {
		if (!isTurn) {
			pause.turnPause ();
			isTurn = true;
		}
		if (Input.GetButtonDown ("Pause")) {//во время паузы, так же работать с ней
			// Hands the pause UI to the pause script on leaving, so later pauses show it.
			pause.pauseUI = pauseUI;
			Destroy (gameObject);
		}
	}
}
