using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Panel shown over the main menu; refreshes unlocked stages when shown and hands selection back to
/// a menu button when hidden.
/// </summary>
public class BoostInMainMenuScript : MonoBehaviour {

	public ZombieSelectButton selectButton;

	void OnEnable(){//при включении проверяется, какие уровни доступны
		// Runs on every enable, so stages unlocked while the panel was hidden appear as soon as it
		// opens again.
		FindObjectOfType<MainMenuScript> ().checkAllButtons ();
	}

	void LateUpdate(){//убираем выделение с кнопки
		// Cleared every frame after other updates, so nothing inside this panel stays highlighted.
		EventSystem.current.SetSelectedGameObject(null);
	}

	void OnDisable(){// при выключении сразу выделяет кнопку Mainboost
		selectButton.selectButton ();
	}
}
