using UnityEngine;

/// <summary>
/// Side trigger of the walker; isLeft picks the side and mg is found on a parent at Awake.
/// </summary>
public class mg_Attack_Cone : MonoBehaviour {
	public mg_ai mg;
	public bool isLeft;         //false = Right
	
	// Use this for initialization
	void Awake () {
		mg = gameObject.GetComponentInParent<mg_ai> ();
	}
	
	void OnTriggerStay2D(Collider2D col) {
		if(col.gameObject.name == "Solid Skunk1") {
		}
	}
}
