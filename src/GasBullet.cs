/*
 * Moves a short-lived projectile. Each frame it sets a downward vertical speed of GasBulletSpeed
 * and holds vertical speed at zero after 0.25 s. After one second it removes itself and spawns
 * gasCloud at its last position and rotation. It also keeps z equal to y.
 */
using UnityEngine;

public class GasBullet : MonoBehaviour
{

    public HeroBehaviorMGF player;
    public float GasBulletSpeed;
    private float tmr;

    public GameObject gasCloud;
    private Vector3 directionZ;

    // Use this for initialization
     void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviorMGF>();
        tmr = 0;
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, GasBulletSpeed * -1);

        tmr += Time.deltaTime;
        
        // The downward assignment above runs every frame first, so from 0.25 s on this overwrite
        // wins and vertical speed stays 0 until removal.
        if(tmr > 0.25f)
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0);
        }

        if (tmr > 1f)
        {           
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so transform still holds the bullet's
            // final position for the spawn.
            Instantiate(gasCloud, transform.position, transform.rotation);
        }

        // Copies y into z whenever they differ, so z tracks vertical position.
        if (transform.position.y != transform.position.z)
        {
            directionZ = transform.position;
            directionZ.z = transform.position.y;
            transform.position = directionZ;
        }
    }

    

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "EndGasPoint")
        {

        }
    }
}
