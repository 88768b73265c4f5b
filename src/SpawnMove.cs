/*
 * Moves the object vertically at a random speed and reverses direction whenever its y leaves the
 * band between -0.8 and 0.4.
 */
using UnityEngine;

public class SpawnMove : MonoBehaviour {

    Vector2 direction;
    float speed = 2f;
    float rnd;

    int Y = 1;
    // Use this for initialization
    void Start () {
        // The int overload gives 1, 2 or 3; 1 and 2 start downward, 3 starts upward, and the same
        // value is used as the speed.
        rnd = Random.Range(1, 4);
        if (rnd <=2f)
        {
            Y = -1;
        }
        speed = rnd;
        direction.y = Y;
    }
	
	void FixedUpdate () {
        if (transform.position.y > -0.8 && transform.position.y < 0.4)
            transform.Translate(direction * speed * Time.deltaTime);
        else
        {
            direction.y = direction.y * -1f;
            transform.Translate(direction * speed * Time.deltaTime);
        }

    }
}
