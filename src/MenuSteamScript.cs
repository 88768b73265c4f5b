using UnityEngine;

using Steamworks;

//обработка достижений и секретов
public class MenuSteamScript : MonoBehaviour {

	/// <summary>
	/// The main menu watches for a typed key sequence; completing it unlocks all stages and level
	/// counts. It also grants the start achievement.
	/// </summary>
	string[] cheatCode;//последовательность вводимых символов
	int index;//на каком символе мы сейчас

	void Start () {
		index = 0;
		// Matched one key per press. A wrong key resets progress to 0 instead of restarting from
		// that key.
		cheatCode = new string[12]{"f", "a", "r", "t", "f", "a", "r", "t", "f", "a", "r", "t"};
		// Runs on every menu load. StoreStats sends the change to Steam.
		SteamUserStats.SetAchievement ("ACH_START_GAME");//назначаем первое достижение
		SteamUserStats.StoreStats ();
	}

	void Update(){
		if (Input.anyKeyDown) {//если мы нажали на какую-то кнопку
			if (Input.GetKeyDown (cheatCode [index])) {
				index ++;//если кнопка та, что нам нужна, переходим к следующему символу
			}
			else{//иначе обнуляемся
				index = 0;
			}
			// Checked after the increment, so index never reaches past the array.
			if (index == cheatCode.Length) {//если мы дошли до конца, то выдаем сообщение и открываем всё
				Debug.Log ("Develop available");
				PlayerPrefs.SetInt("Developer", 1);
				PlayerPrefs.SetInt("MGFLevels", 3);
				PlayerPrefs.SetInt("ZombieLevels", 3);
				// The menu buttons do not refresh here; the unlocks show on the next check or
				// reload.
				FindObjectOfType<MainMenuScript> ().openAllStages ();
				Destroy (gameObject);
			}
		}
	}
}
