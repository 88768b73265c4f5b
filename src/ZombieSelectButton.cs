using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Keeps the keyboard selection on a button: a button loses its highlight when a screen that took
/// the selection closes, so the callers select it again through here.
/// </summary>
public class ZombieSelectButton : MonoBehaviour {

	// выделить нужную кнопку
	public void selectButton(GameObject button){
		// Clearing first makes the event system highlight the button again even if it was selected.
		EventSystem.current.SetSelectedGameObject (null);
		EventSystem.current.SetSelectedGameObject (button);
	}

	// выделить кнопку, на которой висит скрипт
	public void selectButton(){
		selectButton (gameObject);
	}
}
