using UnityEngine;

public class BackgroundMoving : MonoBehaviour
{
    public Transform player;
    Transform objTransf;
    public float multSpeed;
    float vectorX;
    float startPosition;

    // Start is called before the first frame update
    void Start()
    {
        objTransf = transform;
        startPosition = objTransf.position.x;
        vectorX = player.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Worked example: start 4, player starting x 10, multSpeed 0.5, player at 20 gives 4 - 5
        // + 10 = 9.
        objTransf.position = new Vector3(startPosition - vectorX * multSpeed + player.position.x * multSpeed, objTransf.position.y, objTransf.position.z);
    }
}
