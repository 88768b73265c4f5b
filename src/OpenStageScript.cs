using UnityEngine;

public class OpenStageScript : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

	/// <summary>
	/// Stores i only when it is greater than the saved value, so the highest level reached is kept.
	/// A missing key counts as 0.
	/// </summary>
	public static void checkStage(string name, int i){//сравнивает, запускался ли этот уровень раньше, 
		//и заносит туда информацию о нём
		if (PlayerPrefs.GetInt (name) < i) {
			PlayerPrefs.SetInt (name, i);
		}
	}
}
