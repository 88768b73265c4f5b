using UnityEngine;

/// <summary>
/// Zombie level restart: shows the restart notice 1 s after death and resets score, police and
/// spawned people.
/// </summary>
public class pauseScript : MonoBehaviour {

	public Transform pharos;// всё остальное
	public GameObject persons;// человек на дорогк
	public GameObject restartNotification;// UI перезагрузки
	private ZombieMain2Pause pause;// скрипт паузы
	public HeroBehavior player;// зомби(игрок)
	private MentSpawner mentSpawner;// создатель полицаев
	private MainGameScore score;// счёт полной игры

	private float tmr;// таймер на выполнение перезагрузки

	void Start () {
		mentSpawner = FindObjectOfType<MentSpawner> ();
		pause = FindObjectOfType<ZombieMain2Pause> ();
		score = FindObjectOfType<MainGameScore> ();
	}
	
	void Update () {
		if (player.isDied) {//при смерти активируем окошко перезагруки, если нажмётся Fire, то сработает Restart
			// Scaled time, so the notice delay stops while timeScale is 0.
			tmr += Time.deltaTime;
			if (tmr >= 1) {
				restartNotification.SetActive (true);
				if (Input.GetButtonDown ("Fire")) {
					Restart ();
				}
			}
		}
	}

	public void Restart(){// обновление уровня
		Reset ();//сброс всего сходу
		player.resurect ();//возвращение зомби в живые
		// GetComponentsInChildren includes the root, so the container named "Persons" is excluded
		// by name.
		foreach (Transform child in persons.GetComponentsInChildren<Transform>()) {//удаляем все объекты в persons
			if (child.name != "Persons") {
				Destroy (child.gameObject);
			}
		}
		// FindObjectOfType returns null when nothing is found, so .gameObject throws and the catch
		// skips the removal. Only one object is removed per call.
		try {//удаленяем все инциденты
			GameObject findObj = FindObjectOfType<DestroyGameObjectScript> ().gameObject;
			if (findObj != null) {
				Destroy (findObj);
			}
		} catch (System.NullReferenceException) {

		}
		// Restores time in case the death or pause left it stopped.
		Time.timeScale = 1;//возвращаем время в нормальное состояние
		pause.isPauseRestart = true;//перезагрузили паузу
	}


	public void Reset()//сброс, но с возвращением GameObject'ов
	{
		tmr = 0f;
		restartNotification.SetActive (false);
		score.resetMainScore ();
		// Static police state outlives the level objects and would carry over without this.
		MentBehavior.isAlarm = false;
		MentBehavior.PoliceCount = 0;
		mentSpawner.resetMentSpawn ();//создатель полицаев обновляется
		score.resetMainScore();//очки уменьшаются до нуля
	}
}
