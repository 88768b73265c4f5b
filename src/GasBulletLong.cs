using UnityEngine;

/// <summary>
/// Gas shot that bursts near the player or on the first solid collider other than MetalGear.
/// </summary>
public class GasBulletLong : MonoBehaviour
{
    private HeroBehaviorMGF player;
    public float thisDist;
    private float minDist;

    public GameObject krioExplosion;

    // Use this for initialization
     void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviorMGF>();
        minDist = 0.25f;
    }

    // Update is called once per frame
    void Update()
    {

        thisDist = Vector2.Distance(player.transform.position, gameObject.transform.position);

        // Bursts within 0.25 units of the player even with no collision.
        if (thisDist < minDist)
        {
            Explosion();
        }
    }




    void OnTriggerEnter2D(Collider2D col)
    {
       // Trigger colliders and the launcher are ignored so the shot does not burst at spawn.
       if(!col.isTrigger && col.gameObject.name != "MetalGear")
        {
            Explosion();
        }
    }

    void Explosion()
    {
        Destroy(gameObject);
        // No Update follows in this frame, so one contact bursts once.
        enabled = false;
        Instantiate(krioExplosion, transform.position, transform.rotation);
    }
}
