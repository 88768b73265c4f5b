using UnityEngine;

/// <summary>
/// Persists across scene loads; hides the cursor after idle time and resets intro and audio state
/// when the game quits.
/// </summary>
public class DontDestroyOnQuitScript : MonoBehaviour {

	Vector3 lastMousePosition;
	float tmr;

	void Start(){
		DontDestroyOnLoad (gameObject);//не удаляем объект при переключении сцен
	}

	void Update(){
		// Any change of the mouse position counts as movement.
		if (Input.mousePosition == lastMousePosition) {
			tmr += Time.unscaledDeltaTime;
			// The cursor hides after more than 2 seconds of unscaled time, so it still works while
			// timeScale is 0.
			if (tmr > 2) {
				Cursor.visible = false;
			}
		}
		else{
			tmr = 0;
			Cursor.visible = true;
			lastMousePosition = Input.mousePosition;
		}
	}

	void OnApplicationQuit(){//когда приложение закончено
		// Clearing "Intro" makes the next launch play the full intro again.
		PlayerPrefs.SetInt ("Intro", 0);
		// A listener left paused by a level would otherwise stay paused.
		AudioListener.pause = false;
	}
}
