/*
 * Every spawnTime seconds, spawns a hellFire body at a random spawn point and pushes it along x
 * with force wallSpeed.
 */
using UnityEngine;

public class HellWallSpawn : MonoBehaviour {
    public Rigidbody2D hellFire;
    public Transform[] wallSpawns;
    public float wallSpeed;
    public float spawnTime;
    float tmr;

    void Start () {
        tmr = Time.time;
	}
	
	void Update () {
        if (tmr + spawnTime < Time.time)
        {
            // Integer Random.Range excludes 3, so only indices 0 to 2 are used.
            Rigidbody2D fire = Instantiate(hellFire, wallSpawns[Random.Range(0,3)].position, Quaternion.identity);
            fire.AddForce(new Vector2(wallSpeed, 0));
            tmr = Time.time;
        }        
    }
}
