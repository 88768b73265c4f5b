/*
 * Keeps the camera on the person object at a fixed z of axisZee. If any of x1, y1, x2 or y2 is
 * zero, the camera follows freely. Otherwise the fixed ranges in Update decide when each axis
 * tracks the person, and outside them that axis keeps its last value.
 */
using UnityEngine;


public class zombieMainCam : MonoBehaviour
{

   
    public GameObject person;
    Transform trans;
    public float axisZee;
    public double x1, y1, x2, y2;
    public bool isFree; //true - камера настраивает свободно 
    Vector3 vector = new Vector3();

    // Use this for initialization
    void Start()
    {


        trans = person.transform;
        vector.z = axisZee;
        // x starts at -1.3, which the bounded mode keeps until the person enters the tracked x
        // range.
        vector.x = -1.3f;

  
        

        if (x1 == 0 || y1 == 0 || x2 == 0 || y2 == 0)
        {
            isFree = true;
        }
        else
        {
            isFree = false;
        }

    }

    // Update is called once per frame
    void Update()
    {

      if (!isFree)
        
        {
            // When y is 0 or below, or exactly 8.28, the camera keeps its previous y, which starts
            // at 0.
            if (trans.position.y > 0 && trans.position.y < 8.28)
            {
                vector.y = person.transform.position.y + 0.1f;

            }
            else if (trans.position.y > 8.28)
            {
                Debug.Log("Max Y Camera position");
                vector.y = 8.38f;
            }

            if ((trans.position.x > -1.3) && (trans.position.x < 13.8))
            {
                vector.x = person.transform.position.x;
            }
            
            transform.position = vector;


        }
        else
        {
            vector.y = person.transform.position.y + 0.1f;
            vector.x = person.transform.position.x;
            transform.position = vector;
        }


    }
}
