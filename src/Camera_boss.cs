/*
 * Follows the target inside a clamped box, but while ctrl_panel_boss.isAttacked is set it stops
 * following and shakes instead. The public static isQuake lets other scripts see whether a shake
 * is under way. Start clears isQuake because static fields keep their value across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Camera_boss : MonoBehaviour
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
    public static bool isQuake;
    // Start is called before the first frame update
    void Start()
    {
        
        tmr = 0f;
        CameraOn = false;
        isQuake = false;
    }
// Update is called once per frame
void Update()
    {
        // One shake coroutine starts when the attack flag is set. isQuake mirrors the flag for
        // other scripts.
        if (ctrl_panel_boss.isAttacked)
        {
            // isQuake is tested before it is set, so the shake starts only on the first attacked
            // frame rather than once per frame.
            if (!isQuake) StartCoroutine(CameraTryas());
            isQuake = true;
        }


        else
        {
            isQuake = false;
            // This stops any shake still running, so the shake cannot keep moving the camera once
            // following resumes.
            StopAllCoroutines();

            float x = Mathf.Clamp(target.position.x, xMin, xMax);
            float y = Mathf.Clamp(target.position.y, yMin, yMax);
            
            Vector3 smoothPosition = new Vector3(x, y, transform.position.z);

            transform.position = smoothPosition;
        }
    }
    void LateUpdate()
    {
       
    }

    IEnumerator CameraTryas()
    {
         Vector3 cameraPos = transform.position;

        // i runs 0.05, 0.04 and so on down to about 0.01. Each pass moves up, left, down and right
        // by i, so every pass ends where the shake began.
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
