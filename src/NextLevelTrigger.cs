/*
 * When the player enters, loads the next scene based on the current one. MGF_BOSS leads to
 * MGF_PRE_LADDER, MGF_PRE_LADDER to MGF_LADDER, and MGF_LADDER to MGF_END. Leaving MGF_BOSS also
 * calls OpenStageScript.checkStage with "MGFLevels" and 3 before the load.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class NextLevelTrigger : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
    
	}

    void OnTriggerEnter2D(Collider2D col)
    {


        if (col.gameObject.tag == "Player")
        {
            if (SceneManager.GetActiveScene().name == "MGF_BOSS")
            {
                OpenStageScript.checkStage("MGFLevels", 3);
                SceneManager.LoadScene("MGF_PRE_LADDER");
            }
        }

        if (col.gameObject.tag == "Player")
        {
            if (SceneManager.GetActiveScene().name == "MGF_PRE_LADDER")
            {
                SceneManager.LoadScene("MGF_LADDER");
            }
        }


        if (col.gameObject.tag == "Player")
        {
            if (SceneManager.GetActiveScene().name == "MGF_LADDER")
            {
                SceneManager.LoadScene("MGF_END");
            }
        }
    }
}
