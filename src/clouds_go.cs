/*
 * Each physics step moves this cloud left at speed Spd. Touching an object named Check spawns the
 * clouds prefab at the endOfClouds marker, and touching CheckDel destroys this cloud. The static
 * EndOfClouds flag is shared by every instance and blocks both actions while true. Start resets it
 * to false.
 */
using UnityEngine;

public class clouds_go : MonoBehaviour
{
    public GameObject clouds;
    public Transform endOfClouds;
    public float Spd;
    public static bool EndOfClouds;
    private Transform pharos;
    public float delta;
    // Start is called before the first frame update
    void Start()
    {
    	EndOfClouds = false;
        pharos = GameObject.Find("Pharos").transform;
        // For example, Pharos at x=5 and this cloud at x=2 give a delta of 3.
        delta = pharos.position.x - transform.position.x;
        
        if (delta > 0) {	
       		// Only x changes, and the current vertical velocity is kept.
       		GetComponent<Rigidbody2D>().velocity = new Vector2(-1 * Spd, GetComponent<Rigidbody2D>().velocity.y);
     	} else {
     		GetComponent<Rigidbody2D>().velocity = new Vector2(-1 * Spd, GetComponent<Rigidbody2D>().velocity.y);
     	}
    }

    void FixedUpdate(){
     	delta = pharos.transform.position.x - transform.position.x;

    	if (delta < 0) {	
       		GetComponent<Rigidbody2D>().velocity = new Vector2(-1 * Spd, GetComponent<Rigidbody2D>().velocity.y);
     	} else {
     		GetComponent<Rigidbody2D>().velocity = new Vector2(-1 * Spd, GetComponent<Rigidbody2D>().velocity.y);
     	}
    }

    void OnTriggerEnter2D(Collider2D col){
    	if (col.gameObject.name =="Check" && !EndOfClouds) {
    		{
    			Instantiate(clouds, endOfClouds.transform.position, endOfClouds.transform.rotation);
    		}
    	}

    	if (col.gameObject.name =="CheckDel" && !EndOfClouds) {
    		Destroy(gameObject);
    	}
    }
}
