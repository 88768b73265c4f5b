/*
 * Gas cloud that destroys itself after 10 seconds; while the Player-tagged collider stays inside,
 * it sets the static HeroBehaviorMGF.isGased and removes one health per full second of contact,
 * and leaving clears the flag.
 */
using UnityEngine;

public class gasCloud_script : MonoBehaviour {
	private HeroBehaviorMGF player;
	private float tmr;
	private float tmrDamage;
	
	// Use this for initialization
	void Start () {
		tmr = 0;
		tmrDamage = 0;
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviorMGF>();
	}
	
	// Update is called once per frame
	void Update () {
		tmr += Time.deltaTime;
		if (tmr > 10) {
			Destroy(gameObject);
		}
	}
	void OnTriggerStay2D(Collider2D col) {
		if(col.gameObject.tag == "Player") {
			HeroBehaviorMGF.isGased = true;
			tmrDamage += Time.deltaTime;
			// tmrDamage keeps its value on exit: after 0.6 s inside, leaving and re-entering costs
			// a point after about 0.4 s more.
			if (tmrDamage > 1) {
				player.curHealth --; 
				tmrDamage = 0f;
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D col) {
		if(col.gameObject.tag == "Player") {
			HeroBehaviorMGF.isGased = false;
		}
	}
}
