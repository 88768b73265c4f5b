/*
 * Keeps the camera on its target every frame by clamping the target's x and y into the serialized
 * xMin..xMax and yMin..yMax box, while the camera keeps its own z. The shake coroutine moves the
 * camera in shrinking squares around the position it held when the shake began.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Camer_Ladder : MonoBehaviour
{
    public float dampTime = 0.15f;
    [SerializeField]
    float xMax;
    [SerializeField]
    float yMax;
    [SerializeField]
    float xMin;
    [SerializeField]
    float yMin;
    public Transform target;
    private Vector3 velocity = Vector3.zero;
    float tmr;
    bool CameraOn;
    Transform camMax;
    float bigestMax;
    
    // Start is called before the first frame update
    void Start()
    {
        
        tmr = 0f;
        CameraOn = false;
        // Start expects an object tagged backClone in the scene. FindGameObjectWithTag returns
        // null when there is none, and the GetComponent call on it then throws.
        camMax = GameObject.FindGameObjectWithTag("backClone").GetComponent<Transform>();
    }
// Update is called once per frame
void Update()
    {
        StopCoroutine(CameraTryas());

        // Clamp pins an out-of-range value to the nearest edge. For example, with xMin 0 and xMax
        // 10, a target at x = 12 puts the camera at x = 10.
        float x = Mathf.Clamp(target.position.x, xMin, xMax);
        float y = Mathf.Clamp(target.position.y, yMin, yMax);
        
            Vector3 smoothPosition = new Vector3(x, y, transform.position.z);

            transform.position = smoothPosition;
    }
    void LateUpdate()
    {
       
    }

    IEnumerator CameraTryas()
    {
         Vector3 cameraPos = transform.position;

        for (float i = 0.05f; i >= 0.01f; i -= 0.01f)
        {
            cameraPos.y += i;
            transform.position = cameraPos;
            yield return new WaitForSeconds(0.01f);
            cameraPos.x -= i;
            transform.position = cameraPos;
            yield return new WaitForSeconds(0.01f);
            cameraPos.y -= i;
            transform.position = cameraPos;
            yield return new WaitForSeconds(0.01f);
            cameraPos.x += i;
            transform.position = cameraPos;
            yield return new WaitForSeconds(0.01f);
        }

        yield return new WaitForSeconds(0.01f);
    }
}
