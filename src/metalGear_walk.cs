using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Walker footsteps: step interval shortens with damage, 0.7 s, then 0.4 s below 3 health, 0.3 s
/// below 2.
/// </summary>
public class metalGear_walk : MonoBehaviour {
	public AudioClip[] FootSteps;					// файлы (wav)
	private float StepTime;							// интервалы между шагами
	
	
	public AudioSource audioSource;					// set in editor
	
	private mg_ai mg;
	
	//ANIM
	public bool stepping;							//для того, чтобы определить(остановиться), прошёл ли шаг
	public bool isWalking;
	
	public float tmr;
	
	/// <summary>
	/// isMetall starts true and is never cleared, so walker steps play regardless of surface.
	/// </summary>
	public bool isMetall = true;

	// Use this for initialization
	void Start () {
		mg = GameObject.Find("MetalGear").GetComponent<mg_ai> ();
		isWalking = false;
		isMetall = true;
		tmr = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		// Steps play only while the walker moves; during laser charge moveSpd is 0 and steps stop.
		if(!stepping && mg.moveSpd != 0 ) {
			
			StepTime = 0.7f;
			if(mg.curHealth < 3) {
				StepTime = 0.4f;
			}
			if(mg.curHealth < 2) {
				StepTime = 0.3f;
			}
			StartCoroutine(footfall2());
		}
		
		
	}
	
	
	IEnumerator footfall2()
	{
		// If the surface flag is false the coroutine ends without setting stepping, so it is
		// retried every frame until the flag turns true.
		if(isMetall) {
			stepping = true;
			audioSource.PlayOneShot(FootSteps[UnityEngine.Random.Range(0, FootSteps.Length)]);
			yield return new WaitForSeconds(StepTime);
			stepping = false;
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		
		if(coll.tag == "Metall" ){
			isMetall = true;
		}
	}
	void OnTriggerExit2D(Collider2D coll){
		if(coll.tag == "Metall"){
		}
	}
}
