using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Locked stage button: shows its reason in a notice window for 3 seconds.
/// </summary>
public class UnknownButtonScript : MonoBehaviour {

	public Text textUI;// отображаемый текст
	public GameObject notification;// само окошко
	private float tmr;// таймер для выключения окошка
	public string str;// сообщение

	//сообщение на языках
	public string strRus;

	void Start () {//проверка языка
		if (PlayerPrefs.GetInt ("Rus") == 1) {
			// Overwrites the serialized text once, so a language change needs a scene reload.
			str = strRus;
		}
	}

	void Update(){
		// A tmr of 0 means no notice is running. Each press restarts the 3 s window.
		if (tmr != 0 && tmr < Time.time) {//если время закончилось, закрываем окошко
			deselectButton ();
		}		
	}
		
	public void buttonUnknown(){//статус текста и открытие окошка
		textUI.text = str;
		notification.SetActive (true);
		tmr = Time.time + 3;
	}

	public void deselectButton(){//закрытие окошка
		tmr = 0;
		notification.SetActive (false);
	}
}
