/*
 * Damage burst lasting 2 seconds; during its first 0.7 seconds an entering non-trigger collider
 * named Solid Skunk1 not tagged GreenPeas gets Damage 2 sent upward.
 */
using UnityEngine;

public class rocketExplosion_script : MonoBehaviour {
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
		}
	}
	/// <summary>
	/// Only entry counts, so a collider that stays inside is not hit again.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		if(tmr <= 0.7f) {
			if(!col.isTrigger && col.gameObject.name == "Solid Skunk1"&& col.gameObject.tag != "GreenPeas") {
				col.SendMessageUpwards("Damage", dmg);
			}
		}
	}
}
