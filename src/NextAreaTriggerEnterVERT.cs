using UnityEngine;

/// <summary>
/// Moves the camera up for a vertical screen change and lifts the hero 1.45 clear of this trigger.
/// </summary>
public class NextAreaTriggerEnterVERT : MonoBehaviour {
    private GameObject nextArea;
    public Camera mainCamera;
    public GameObject GG;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && !col.isTrigger)
        {
            float x = mainCamera.transform.position.x;

            // The camera keeps its x and goes up one screen.
            mainCamera.transform.position = new Vector3(x, mainCamera.transform.position.y + 3f, -10f);
            GG.transform.position = new Vector3(GG.transform.position.x, GG.transform.position.y+1.45f, -5f);
        }
    }
}
