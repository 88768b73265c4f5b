/*
 * Drives the boss. In Walk it turns toward the player and walks at them, and switches to a melee
 * Attack within attackDist. When its jump timer runs out it picks either a jump or spawning a
 * zombie. Update only sets the Jump, Born and Attack animator bools; fly, bornZombie, damagePlayer
 * and setAnimWalk carry out or end those states and are not called from Update. Once health runs
 * out, further damage calls step through dyingTexts until it explodes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombieBossScript : MonoBehaviour {

	private Animator anim;
	public ZombieFallAttackTrace fallAttackTrace, bossAttack;
	private Rigidbody2D rigid;
	private playerZombieBehavior playerBeh;
	private Transform player;
	private Vector3 shadowPoint = new Vector2(), point;

	public float jumpSpeed, attackDist, moveSpd;
	private float healthLose, specialAttackProbability, flyTmr, attTime, shadowTmr, bornTmr;
	public int health;
	private int dyingPoint;
	private bool isFly, isFall, isAttack;
	public bool isDie, isSpecialAttackOn;

	public float overlayScale = 0.58f;
	private int facingRight = 1;

	public Transform bornPoint, shadow, textBoxPoint, explodePoint;
	public Rigidbody2D zombie;
	public RectTransform healthUI;
	public GameObject explode, textBox;
	public Text dyingText;
	private Transform textBoxTransform;

	public string[] dyingTexts, dyingTextsRus;

	private AudioSource audioSource;
	public AudioClip attackSound, jumpSound, fallSound, bornSound, hurtSound, dieSound;

	void Start () {
		if (PlayerPrefs.GetInt ("Rus") == 1) {
			dyingTexts = dyingTextsRus;
		}
		// Fraction taken off the health bar's x scale per hit: health 10 gives 0.1.
		healthLose = 1f / health;
		anim = GetComponent<Animator> ();
		rigid = GetComponent<Rigidbody2D> ();
		playerBeh = FindObjectOfType<playerZombieBehavior> ();
		player = playerBeh.GetComponent<Transform> ();
		anim.SetBool ("Walk", true);
		textBoxTransform = textBox.transform;
		audioSource = GetComponent<AudioSource> ();
	}
	
	void Update () {
		// After death only the dying text box keeps following the boss; all other behaviour stops.
		if (isDie) {
			textBoxTransform.position = textBoxPoint.position;
			return;
		}

		// Если hp меньше 1 - умирает
		if (health < 1 && anim.GetBool ("Walk")) {
			anim.SetBool ("Die", true);
			isDie = true;
			textBox.SetActive (true);
			textBoxTransform.position = textBoxPoint.position;
			return;
		}

		// если в воздухе
		if (isFly) {
			// если падает
			if (isFall) {
				shadow.position = shadowPoint;
				shadow.localScale = 
					new Vector2 ((Time.time - shadowTmr) / 3, (Time.time - shadowTmr) / 3);
				//если коснулся земли
				if (transform.position.y - shadowPoint.y <= 0.2) {
					fallAttackTrace.damagePlayer ();
					audioSource.PlayOneShot (fallSound, 2.5f);
					transform.position = shadowPoint;
					shadow.position = 
						new Vector3 (shadowPoint.x, shadowPoint.y, shadowPoint.z + 0.01f);
					rigid.velocity = new Vector2 ();
					isFly = false;
					isFall = false;
					shadow.localScale = new Vector2 (1, 1);
					anim.SetBool ("Jump", false);
					anim.SetBool ("Land", true);
					flyTmr = 0;
					overlap ();
				}
			} 
			//если не падает
			else {
				//если таймер прошел, нужно падать
				if (Time.time > flyTmr + 1) {
					isFall = true;
					// The landing spot is frozen here, so player movement after this moment no
					// longer moves it. shadowTmr keeps its value, so the shadow goes on growing
					// during the fall.
					shadowPoint = shadow.position;
					rigid.AddForce (new Vector3(0, -10, 0), ForceMode2D.Impulse);
					flyTmr = Time.time;
					overlap ();
				} 
				//если таймер не прошел, летаем над игроком
				else if (Time.time > flyTmr) {
					transform.position = new Vector3 (player.position.x, transform.position.y, transform.position.z);
					shadow.position = player.position;
					rigid.velocity = new Vector2 ();
					shadow.localScale = 
						new Vector2 ((Time.time - shadowTmr) / 3, (Time.time - shadowTmr) / 3);
				} else {
					shadow.position = shadowPoint;
					shadow.localScale = 
						new Vector2 (flyTmr - Time.time, flyTmr - Time.time);
					shadowTmr = Time.time;
				}
			}
		} 
		//если не в воздухе
		else if (anim.GetBool ("Walk")) {
			//флипает к игроку, если надо
			if (player.position.x - transform.position.x > 0) {
				if (facingRight == 1) {
					flip ();
				}
			} else {
				if (facingRight == -1) {
					flip ();
				}
			}

			//начало отсчета до прыжка
			if (flyTmr == 0) {
				// The jump countdown shortens as the health bar shrinks. A bar at 1 gives 7
				// seconds; a bar at 0.5 gives attTime 2 and so 5 seconds; a bar near 0 gives about
				// 3 seconds.
				attTime = (1 - healthUI.transform.localScale.x) * 4;
				flyTmr = Time.time + 7 - attTime;
			}

			//идти к игроку
			float distance = Vector2.Distance (player.position, transform.position);
			if (distance >= attackDist) {
				Vector3 direction = player.position - transform.position;
				direction.Normalize ();
				transform.gameObject.transform.Translate (direction * moveSpd * Time.deltaTime);
				//если особая атака включена, позволяем ей начаться
				if (isSpecialAttackOn && flyTmr < Time.time && !anim.GetBool("Attack")) {
					float probability = Random.Range (0.0f, 1.0f);
					if (probability < (0.55f + specialAttackProbability)) {
						anim.SetBool ("Walk", false);
						anim.SetBool ("Jump", true);
						specialAttackProbability -= 0.2f;
					} else {
						anim.SetBool ("Walk", false);
						anim.SetBool ("Born", true);
						flyTmr = 0;
						specialAttackProbability += 0.2f;
					}
				}
			} else {
				anim.SetBool ("Walk", false);
				anim.SetBool ("Attack", true);
			}
			// поверяет, не сприг ли спрайт на другую ось
			overlap ();
		}
	}

	public void fly(){
		shadowPoint = transform.position;
		rigid.AddForce (new Vector3(0, 10, 0), ForceMode2D.Impulse);
		isFly = true;
		flyTmr = Time.time + 0.5f;
		audioSource.PlayOneShot(jumpSound, 2.2f);
	}

	private void setAnimWalk(){
		anim.SetBool ("Attack", false);
		anim.SetBool ("Land", false);
		anim.SetBool ("Born", false);
		anim.SetBool ("Walk", true);
	}

	private void damagePlayer(){
		bossAttack.damagePlayer ();
		audioSource.PlayOneShot (attackSound, 1.5f);
	}
		
	private void bornZombie(){
		Debug.Log ("Sound of Born play");
		Instantiate (zombie, bornPoint.position, Quaternion.identity);
	}

	private void flip(){
		facingRight = -1 * facingRight;
		Vector3 localScale = transform.localScale;
		localScale.x *= -1;
		transform.localScale = localScale;
	}

	private void overlap(){
		// Copies y into z whenever they differ, so (2, -1.5, 0) becomes (2, -1.5, -1.5).
		if (transform.position.y != transform.position.z) {
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.y);
		}
	}

	private void stepSound(){
		audioSource.Play ();
	}

	private void playBornSound(){
		audioSource.PlayOneShot (bornSound, 1.8f);
	}

	public void damage(){
		// Each hit after death plays the next dyingTexts line and speeds the die animation by 0.3.
		// The hit after the last line plays dieSound, spawns the explosion and hides the text box.
		// With 3 lines, the fourth hit explodes.
		if (isDie) {
			if (dyingPoint >= dyingTexts.Length) {
				audioSource.PlayOneShot (dieSound, 5f);
				Instantiate (explode, explodePoint.position, Quaternion.identity);
				textBox.SetActive (false);
				return;
			}
			audioSource.PlayOneShot (hurtSound, 5f);
			dyingText.text = dyingTexts [dyingPoint++];
			anim.SetFloat ("DieSpeed", anim.GetFloat ("DieSpeed") + 0.3f);
		} else if (health > 0) {
			audioSource.PlayOneShot (hurtSound, 5f);
			health--;
			healthUI.localScale = new Vector3 (healthUI.transform.localScale.x - healthLose,
				healthUI.transform.localScale.y, healthUI.transform.localScale.z);
		}
	}
}
