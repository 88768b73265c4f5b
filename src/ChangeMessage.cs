using UnityEngine;

public class ChangeMessage : MonoBehaviour { //this script is to activate new one textbox when old used once

    public GameObject newMessage; //new gromk that going to be activated when another one die

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// OnDisable also runs when this object is destroyed, so that activates newMessage too.
    /// </summary>
    private void OnDisable()
    {
        Debug.Log("Activated new gromkogovor");
        newMessage.SetActive(true); //Activate new textbox
    }
}
