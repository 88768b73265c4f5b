using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Homing-free rocket fired by mg_ai; it explodes on nearing the hero or on touching any solid
/// collider except the walker itself.
/// </summary>
public class RocketBullet : MonoBehaviour {
	private HeroBehaviorMGF player;
	public float thisDist;
	private float minDist;
	public GameObject rocketExplosion;
	private Vector3 directionZ;
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviorMGF>();
		minDist = 0.25f;
	}
	
	// Update is called once per frame
	void Update () {
		// Distance is measured in 2D, so the z sync below never affects the proximity check.
		thisDist = Vector2.Distance (player.transform.position, this.gameObject.transform.position );
		if (thisDist < minDist) {
			Explosion ();
		}
		// Keeps z equal to y so depth sorting follows vertical position, matching the walker.
		if (this.transform.position.y != this.transform.position.z) {
			directionZ = this.transform.position;
			directionZ.z = this.transform.position.y;
			this.transform.position = directionZ;
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		// Trigger colliders are ignored, and the walker's own body is excluded so rockets don't
		// burst at launch.
		if(!col.isTrigger && col.gameObject.name != "MetalGear") {
			Explosion();
		}
	}
	
	void Explosion() {
		// Destroy is deferred to end of frame, so transform is still valid for the spawn on the
		// next line.
		Destroy(gameObject);
		// No Update follows in this frame, so one contact bursts once.
		enabled = false;
		Instantiate(rocketExplosion, transform.position, transform.rotation);
	}
}
