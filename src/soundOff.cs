using UnityEngine;

/// <summary>
/// Deactivates the source 8 seconds after start; the timer then restarts from zero.
/// </summary>
public class soundOff : MonoBehaviour {
    public float tmr;
    public GameObject source;
	// Use this for initialization
	void Start () {
        tmr = 0;
	}
	
	// Update is called once per frame
	void Update () {
        tmr += Time.deltaTime;
        if(tmr > 8f)
        {
            tmr = 0;
            source.SetActive(false);
        }

	}
}
