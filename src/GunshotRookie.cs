using UnityEngine;

/// <summary>
/// Empty behaviour kept as a component; it does nothing each frame.
/// </summary>
public class GunshotRookie : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
