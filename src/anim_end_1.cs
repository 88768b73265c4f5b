using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Loads MGF_END2 once 26 s of the ending animation have passed.
/// </summary>
public class anim_end_1 : MonoBehaviour {
    public float tmr;
	// Use this for initialization
	void Start () {
        tmr = 0f;
	}
	
	// Update is called once per frame
	void Update () {
        tmr += Time.deltaTime;
        if (tmr > 26)
        {
           // Called every frame after 26 s until the load completes.
           SceneManager.LoadScene("MGF_END2");
        }
    }
}
