/*
 * Exit trigger that moves to the next zombie stage when Fire is pressed inside it. The two flags
 * pick stage 2 or stage 3; with neither set it loads the final scene. Before loading it folds the
 * level's kill count into the running total in PlayerPrefs and records the next level. It also
 * resets the level count, marks the stage through OpenStageScript and shows the load screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToNextLevel : MonoBehaviour {

	private bool isPlayerIn;
	public bool toSecondLevel, toThirdLevel;

	static string stagePrefs = "ZombieLevels";

	public GameObject loadscreen;

	void Update () {
		if (isPlayerIn && Input.GetButtonDown("Fire")) {
			//если идем во 2 уровень
			if (toSecondLevel) {
				// Going to level 2 starts the running total from this level's kills alone rather
				// than adding to any earlier value.
				PlayerPrefs.SetInt ("DeadZombies", PlayerPrefs.GetInt ("LevelDeadZombies"));
				PlayerPrefs.SetInt ("NextZombieLevel", 2);
				PlayerPrefs.SetInt ("LevelDeadZombies", 0);
				OpenStageScript.checkStage (stagePrefs, 1);
				loadscreen.SetActive (true);
				SceneManager.LoadScene ("ZombieOutside2new");
			}
			//если в 3
			else if(toThirdLevel) {
				// Later levels add to the total: DeadZombies 5 and LevelDeadZombies 3 give 8.
				PlayerPrefs.SetInt ("DeadZombies", PlayerPrefs.GetInt ("DeadZombies")
					+ PlayerPrefs.GetInt ("LevelDeadZombies"));
				PlayerPrefs.SetInt ("NextZombieLevel", 3);
				PlayerPrefs.SetInt ("LevelDeadZombies", 0);
				OpenStageScript.checkStage (stagePrefs, 2);
				loadscreen.SetActive (true);
				SceneManager.LoadScene ("ZombieOutside3");
			}
			//если в финал
			else {
				// The achievement needs three things: a combined kill count of exactly 1,
				// NextZombieLevel equal to 3, and SecondLevelStartZombies not set to 1.
				if(PlayerPrefs.GetInt("SecondLevelStartZombies") != 1 
					&& PlayerPrefs.GetInt ("DeadZombies") + PlayerPrefs.GetInt ("LevelDeadZombies") == 1
					&& PlayerPrefs.GetInt ("NextZombieLevel") == 3){
					Steamworks.SteamUserStats.SetAchievement ("ACH_ZOMBIE_1");
					Steamworks.SteamUserStats.StoreStats ();
				}
				PlayerPrefs.SetInt ("LevelDeadZombies", 0);
				OpenStageScript.checkStage (stagePrefs, 3);
				loadscreen.SetActive (true);
				SceneManager.LoadScene ("Final");
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D coll){
		if (coll.tag == "Player") {
			isPlayerIn = true;
		}
	}

	private void OnTriggerExit2D(Collider2D coll){
		if (coll.tag == "Player") {
			isPlayerIn = false;
		}
	}
}
