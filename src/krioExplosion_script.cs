/*
 * Short-lived burst: in its first second it sends Damage 2 upward to an entering non-trigger Solid
 * Skunk1 not tagged GreenPeas and sets HeroBehaviorMGF.isGased; after 2 seconds it destroys
 * itself.
 */
using UnityEngine;

public class krioExplosion_script : MonoBehaviour {
	private HeroBehaviorMGF player;
	private float tmr;
	private Vector3 directionZ;
	private int dmg = 2;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviorMGF>();
		tmr = 0;
	}
	
	// Update is called once per frame
	void Update () {
		tmr += Time.deltaTime;
		if (tmr > 2) {
			Destroy (gameObject);
			tmr = 0;
			// Clearing the static isBombed lets mg_ai fire its next gas shot.
			mg_ai.isBombed = false;
		}
	}
	void OnTriggerEnter2D(Collider2D col) {
		if(tmr <= 1) {
			if(!col.isTrigger && col.gameObject.name == "Solid Skunk1"&& col.gameObject.tag != "GreenPeas") {
				col.SendMessageUpwards("Damage", dmg);
				HeroBehaviorMGF.isGased = true;
			}
		}
	}
}
