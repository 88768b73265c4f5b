using UnityEngine;

/// <summary>
/// A Rocket entering this trigger sets the boss area's static wall-broken flag. Nothing here clears
/// it.
/// </summary>
public class wallBreakZone : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Rocket")
        {
             BossFightArea.wallIsBreak = true;
        }
    }

}
