/*
 * Drives a boss that walks toward its target, stops to fire gas at close range or rockets at
 * medium range, runs a laser sweep along waypoints about every 30 seconds, and dies at zero
 * health. Update does the work each frame unless the static isDied is set or
 * BossFightArea.isPaused is true; it turns attack flags into calls to GasAttack, RocketAttack and
 * LaserAttack, which cancel each other's flags. The static isBombed blocks a new gas shot until
 * krioExplosion_script clears it, and metalGear_walk reads moveSpd and curHealth.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Steamworks;

public class mg_ai : MonoBehaviour {
	
	/// <summary>
	/// Current speed; set to 0 whenever the boss holds position, so it also serves as the moving
	/// signal for animation and footsteps.
	/// </summary>
	public float moveSpd;
	public float maxSpeed;
	/// <summary>
	/// Chase target; LaserAttack swaps it for the current waypoint and restores gg when the sweep
	/// ends.
	/// </summary>
	public Transform target;
	
	private HeroBehaviorMGF player;
	
	public int curHealth;
	public int maxHealth;
	private Animator anim;

	private float delta;
	public float thisDist;
	private float DistForGas;
	private float DistForRockets;
	private Vector2 direction;

	/// <summary>
	/// Shared by the gas and rocket countdowns, so time spent in one band carries over when the
	/// distance crosses into the other.
	/// </summary>
	private float tmr;				// таймер для акк
	private float tmrForAttack;		// таймер для pause 

	// Akk
	public bool RocketAttackBool;
	public float shootInterval;
	public float RocketBulletTimer;
	public GameObject RocketBullet;
	public float RocketBulletSpeed = 100;
	public GameObject RocketShootTrigger;
	public Transform RocketShootPoint;
	public bool next;

	// Gas
	public bool GasAttackBool;
	public bool GasLongAttackBool;
	public GameObject GasBullet;
	public GameObject GasBulletLong;
	public float GasBulletSpeed = 2;
	public GameObject GasShootTrigger;
	public Transform GasShootPoint;
	public Transform EndGasPoint;
	public float GasShootInterval;
	public float GasBulletTimer;
	/// <summary>
	/// Static, so it is shared by all instances and outlives scene loads until Start resets it.
	/// </summary>
	public static bool isBombed;
	
	// Laser
	public GameObject LaserTriggerR;
	public GameObject LaserTriggerL;
	public bool LaserAttackBool;
	public float LaserShootInterval;
	public float LaserBulletTimer;
	public GameObject LaserBullet;
	public float LaserBulletSpeed = 100;
	public GameObject LaserShootTrigger;
	public Transform LaserShootPoint;
	public bool isLaserAttack;
	private bool isLaserPrepare;
	private bool isLaserStarted;
	private bool isLaserEnd;
	private float tmrLaserPrepare;
	private float tmrToNorm;
	private float tmrToLaserAttack;
	
	//OTHER
	public bool peace;
	public bool pause;
	public float tmrStop;
	public int random;
	
	public static bool isDied;
	
	public GameObject TriggeredZone;
	
	//ON RAILS
	public Transform[] Points;
	public Transform gg;
	/// <summary>
	/// Waypoints are read up to index 6 before the reset at 7, so Points needs at least seven
	/// entries.
	/// </summary>
	public int _currentPoint;
	/// <summary>
	/// Never assigned, so it stays 0 and a waypoint counts as reached only once MoveTowards lands
	/// exactly on it, which it does when the remaining gap fits in one frame's step.
	/// </summary>
	private float Distance;
	
	
	public GameObject foots;
	private bool isFacingRight = true;

	private Vector3 directionZ;
	
	// Use this for initialization
	void Start () {
		curHealth = maxHealth;
		
		anim = GetComponent<Animator> ();
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviorMGF>();
		
		DistForGas = 0.95f;
		DistForRockets = 2;
		
		tmrForAttack = 0;
		
		tmrStop = 0;
	
		// None of the three attack methods reads its bool argument; these calls clear the opposing
		// attack flags before the resets below.
		GasAttack (false);
		RocketAttack (false);
		LaserAttack (false);
		
		isDied = false;
		TriggeredZone.SetActive(false);
		isBombed = false;
		next = false;
		isLaserAttack = false;
		isLaserEnd = false;
		isLaserStarted = false;
		isLaserPrepare = false;
		tmrLaserPrepare = 0;
		
		_currentPoint = 0;
		LaserTriggerR.SetActive (false);
		LaserTriggerL.SetActive (false);
		tmrToNorm = 0;
		tmrToLaserAttack = 0;
		
		TriggeredZoneBoss.talking = false;
		HeroBehaviorMGF.OnPause = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isDied) {
			return;
		}
		if (!BossFightArea.isPaused) {

			tmrToLaserAttack += Time.deltaTime;
			// The timer keeps counting during a sweep, but LaserAttackBool stays set until
			// LaserAttack zeroes the timer at the sweep's end.
			if(tmrToLaserAttack > 29 && tmrToLaserAttack < 31) {
				LaserAttackBool = true;
			}

			if(GasAttackBool && !isBombed) {
				anim.SetBool("GasAttack", true);
				GasAttack (true);
			}
			if(!GasAttackBool) {
				anim.SetBool("GasAttack", false);
			}
			
			if(RocketAttackBool) {
				anim.SetBool("RocketAttack", true);
				RocketAttack (true);
			}
			if(!RocketAttackBool ) {
				anim.SetBool("RocketAttack", false);
			}
			
			// Fix Z coordinate для камеры и тд.
			if(this.transform.position.y !=  this.transform.position.z) {
				// Copying y into z makes depth follow screen height, the same step RocketBullet
				// performs.
				directionZ = this.transform.position;
				directionZ.z = this.transform.position.y;
				this.transform.position = directionZ;
			}
			
			// delta here still holds the previous frame's value, since it is recomputed below, so
			// walk animations lag movement by one frame.
			if(moveSpd == 0) {
				anim.SetBool("idle", true);
				anim.SetBool("walk_right", false);
				anim.SetBool("walk_left", false);
				anim.SetBool("died", false);
				}
			
			if(delta > 0 && moveSpd != 0) {					// right
				anim.SetBool("walk_right", true);
				anim.SetBool("walk_left", false);
				anim.SetBool("idle", false);
				anim.SetBool("died", false);
			}
			if(delta < 0 && moveSpd != 0) {					// left
				anim.SetBool("walk_right", false);
				anim.SetBool("walk_left", true);
				anim.SetBool("idle", false);
				anim.SetBool("died", false);
			}
			
			// MOVING TO THE HERO
			// same delta 
			delta = target.position.x - transform.position.x;
			thisDist = Vector2.Distance(target.position, this.gameObject.transform.position );
			
			// Translate uses moveSpd from the previous frame before restoring maxSpeed. Example at
			// distance 1.5: this block moves, then the rocket block sets moveSpd to 0, so next
			// frame the boss translates by zero and holds still until the gap grows to 2 or more.
			if(thisDist >= DistForGas && !isLaserAttack) {
				// ИДЁМ К ГГ
				direction = target.position - transform.position;
				direction.Normalize ();
				this.gameObject.transform.Translate(direction * moveSpd * Time.deltaTime);
				moveSpd = maxSpeed;
			}
			// At exactly 0.95 both this and the move block run; the later assignment of 0 wins.
			if(thisDist <= DistForGas && !isLaserAttack) {
				// ЗАСТЫЛИ (МЕНЯЕМ СКОРОСТЬ)
				moveSpd = 0;
				tmr = tmr + Time.deltaTime;
				// Example: after 4 s inside 0.95 GasAttackBool is set and tmr restarts from 0.
				if(tmr >= 4) {
					GasAttackBool = true;
					tmr = 0;
				}
			}
			if(thisDist < DistForRockets && thisDist > DistForGas  && !isLaserAttack) {
				// АККУРАТНО ДАВИМ НА ГГ (ВЫПОЛНЯЕМ ATTACK)СТРЕЛЯЕМ
				moveSpd = 0;
				tmr = tmr + Time.deltaTime;
				if(tmr >= 4) {
					RocketAttackBool = true;
					tmr = 0;
				}
			}
			
			// Died runs once, since it sets isDied and Update returns early afterwards. Speed
			// rises as health falls: curHealth 2 gives 0.8, 1 gives 1, higher health keeps the
			// editor value.
			if(curHealth <= 0) {
				Died ();
			}
			else {
				if(curHealth < 2) {
					maxSpeed = 1;
				}	
				else if(curHealth < 3) {
					maxSpeed = 0.8f;
				}
			}
			
			// isLaserAttack disables all three movement branches above, so LaserAttack alone moves
			// the boss until the sweep ends.
			if(LaserAttackBool) {
				isLaserAttack = true;
				LaserAttack(true);
				RocketAttack(false);
				GasAttack(false);
				RocketAttackBool = false;
				GasAttackBool = false;
			}
		}
	}
	
	/// <summary>
	/// Called each frame while RocketAttackBool is set; RocketBulletTimer accumulates and a rocket
	/// fires once it reaches shootInterval. rocketShoot zeroes the timer and clears
	/// RocketAttackBool, so each volley is one shot; below 3 health next only flips per volley, and
	/// the second block restarts from 0 in the same frame.
	/// </summary>
	public void RocketAttack(bool attackingRight) {
		GasAttackBool = false;
		if(!isLaserAttack) {
			if(curHealth > 2) {

				moveSpd = 0;
				RocketBulletTimer += Time.deltaTime;
				if(RocketBulletTimer >= shootInterval) {
					rocketShoot();
				}
			}
			else {
				if(!next) {
					moveSpd = 0;
					RocketBulletTimer += Time.deltaTime;
					if(RocketBulletTimer >= shootInterval) {
						rocketShoot();
						next = true;
					}
				}
				if(next) {
					moveSpd = 0;
					RocketBulletTimer += Time.deltaTime;
					if(RocketBulletTimer >= shootInterval) {
						rocketShoot();
						next = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Fires one gas shot after GasShootInterval of accumulated time, then sets isBombed so no new
	/// shot starts until krioExplosion_script clears it.
	/// </summary>
	public void GasAttack(bool attackingRight) {
		RocketAttackBool = false;
		if(!isLaserAttack) {
			if(!isBombed) {
				moveSpd = 0;
				GasBulletTimer += Time.deltaTime;
				if(GasBulletTimer >= GasShootInterval) {
					Instantiate(GasBullet, GasShootPoint.transform.position, GasShootPoint.transform.rotation);
					GasBulletTimer = 0;
					GasAttackBool = false;
					isBombed = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs only while LaserAttackBool is set: walk at 0.5 toward Points[0]; once there, hold,
	/// playing LaserPrepare after 1 s and starting the sweep after 3 s; then move at maxSpeed
	/// through the points, switching from the right to the left laser trigger past index 3, and
	/// reset all state at index 7.
	/// </summary>
	public void LaserAttack(bool attackingRight) {
		if(LaserAttackBool) {
			if(!isLaserEnd) {
				target = Points[_currentPoint];
			}
			moveSpd = 0.5f;
			transform.position = Vector2.MoveTowards(transform.position, Points[_currentPoint].position, moveSpd*Time.deltaTime);
			
			// Arrival is judged by both coordinates matching when formatted to one decimal, e.g. x
			// 1.23 and 1.18 both give "1.2", so the boss need not land exactly on the point.
			if(transform.position.x.ToString("f1") == Points[0].transform.position.x.ToString("f1")) {
				if(transform.position.y.ToString("f1") == Points[0].transform.position.y.ToString("f1")) {
					isLaserPrepare = true;
				}
			}
			if(isLaserPrepare) {
				moveSpd = 0;
				tmrLaserPrepare += Time.deltaTime;
				if(tmrLaserPrepare > 1) {
					anim.SetBool("LaserPrepare", true);
				}

				if(tmrLaserPrepare > 3) {
					// isLaserStarted stays true after this reset, so the sweep continues on later
					// frames.
					tmrLaserPrepare = 0;
					isLaserStarted = true;
				}
				if(isLaserStarted) {
					LaserTriggerR.SetActive (true);
					moveSpd = maxSpeed;
					float distToPoint = Vector2.Distance(transform.position, Points[_currentPoint].position);
					if(distToPoint <= Distance) {
						_currentPoint ++;
					}
					
					if(_currentPoint > 3 && !isLaserEnd) {
						anim.SetBool("LaserLeft", true);
						LaserTriggerR.SetActive (false);
						LaserTriggerL.SetActive (true);
					}
					// The reset puts _currentPoint back to 0 before the move below reads Points,
					// so index 7 is never accessed.
					if(_currentPoint == 7) {
						isLaserEnd = true;
						anim.SetBool("idle", true);
						anim.SetBool("LaserLeft", false);
						anim.SetBool("LaserPrepare", false);
						LaserTriggerR.SetActive (false);
						LaserTriggerL.SetActive (false);
						isLaserPrepare = false;
						
						isLaserAttack = false;
						isLaserEnd = false;
						LaserAttackBool = false;
						isLaserStarted = false;
						_currentPoint = 0;
						tmrToNorm = 0;
						target = gg;
						tmrToLaserAttack = 0;
					}
					
					
					transform.position = Vector2.MoveTowards(transform.position, Points[_currentPoint].position, moveSpd*Time.deltaTime);
				}
			}
		}
	}
	
	void rocketShoot() {
		// Aims in 2D from the boss's centre to target, though the rocket spawns at
		// RocketShootPoint; speed is RocketBulletSpeed regardless of distance.
		Vector2 rocketDirection = (Vector2)target.position - (Vector2)transform.position;
		rocketDirection.Normalize();
		
		GameObject RocketBulletClone = Instantiate(RocketBullet, RocketShootPoint.transform.position, RocketShootPoint.transform.rotation);
		RocketBulletClone.GetComponent<Rigidbody2D>().velocity = rocketDirection * RocketBulletSpeed;
		RocketBulletTimer = 0;
		RocketAttackBool = false;
	}
	
	void Died() {
		isDied = true;
		GasAttackBool = false;
		RocketAttackBool = false;
		isLaserAttack = false;
		isLaserEnd = false;
		isLaserPrepare = false;
		isLaserStarted = false;
		LaserAttackBool = false;
		
		LaserAttack (false);
		moveSpd = 0;
		RocketAttack (false);
		GasAttack (false);
		// Places the boss at a fixed world position.
		this.transform.position = new Vector3(0.052f, 1.179f, 1.0f);
		
		foots.SetActive(false);
		LaserTriggerR.SetActive (false);
		LaserTriggerL.SetActive (false);
		
		anim.SetBool("died", true);
		anim.SetBool("walk_right", false);
		anim.SetBool("walk_left", false);
		anim.SetBool("idle", false);

		// Enables the zone hidden in Start, then sets the Steam achievement with this ID and
		// stores stats through Steamworks.
		TriggeredZone.SetActive(true);
		SteamUserStats.SetAchievement ("ACH_DESTROY_MG");
		SteamUserStats.StoreStats ();
	}
	
	void Flip() {
		isFacingRight =!isFacingRight;
		Vector3 theScale = this.transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
