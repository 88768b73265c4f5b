/*
 * When PlayerPrefs keys secret1, secret2 and secret3 all equal 1, the background swaps to an
 * alternate sprite; while the player is inside this trigger, a prompt shows and the Fire button
 * loads the SecretRoom scene. Start reads the flags once, Update applies the sprite and prompt
 * each frame, and the trigger callbacks set playerEntred.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class backSwap : MonoBehaviour
{
	public bool all;
	private SpriteRenderer sprite;
	public Sprite back_norm;
	public GameObject presstext;
	public Sprite back_sec;
	public bool playerEntred;
	public float tmrSP;
	Animator anim2;




    // Start is called before the first frame update
    void Start()
    {
    	sprite = GameObject.Find("back_ground_1").GetComponent<SpriteRenderer>();

    	playerEntred = false;
    	presstext.SetActive(false);

    	tmrSP = 0f;
    	anim2 = presstext.GetComponent<Animator>();

    	// The keys are read only here, so a flag set during this scene takes effect on the next
    	// load; a missing key reads as 0.
    	if (PlayerPrefs.GetInt("secret1").Equals(1)) {
    		if (PlayerPrefs.GetInt("secret2").Equals(1)) {
    			if (PlayerPrefs.GetInt("secret3").Equals(1)) {
    				all = true;
    			}
    		}
    	}
    }

    // Update is called once per frame
    void Update()
    {
    	if (all) {
    		// The sprite is reassigned every frame, not once.
    		sprite.sprite = back_sec;

    		if (playerEntred) {
    			presstext.SetActive(true);
    			if (Input.GetButtonDown("Fire")) {
    				SceneManager.LoadScene("SecretRoom");
    			}

    		} else {
    			presstext.SetActive(false);
    		}
    	}

    	if (!all) {
    		sprite.sprite = back_norm;
    	}
    }

    void OnTriggerEnter2D(Collider2D coll) {
    	if (coll.tag == "Player"){
    		playerEntred = true;
    	}
    }

    private void OnTriggerExit2D(Collider2D other) {
    	if (other.tag == "Player") {
    		playerEntred = false;
    		presstext.SetActive(false);
    	}

    }
}
