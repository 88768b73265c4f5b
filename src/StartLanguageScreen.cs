using UnityEngine;
using UnityEngine.SceneManagement;

//работа со стартовым меню с выбором языка
public class StartLanguageScreen : MonoBehaviour {

	/// <summary>
	/// Runs the shared English path after setting the flag, so both choices mark the language as
	/// chosen.
	/// </summary>
	public void rusLanguage(){
		PlayerPrefs.SetInt ("Rus", 1);
		engLanguage ();
	}

	public void engLanguage(){
		// MenuStart checks this flag to skip the language scene next time.
		PlayerPrefs.SetInt ("ChooseLanguage", 1);
		SceneManager.LoadScene ("Menu");
	}
}
