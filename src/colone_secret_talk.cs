/*
 * Shows the presstext prompt while the player is inside this trigger. On "Fire" it hides the
 * prompt, sets the static talking flag and removes this component, so the prompt logic never runs
 * again in this scene. Start clears talking.
 */
using UnityEngine;

public class colone_secret_talk : MonoBehaviour {
        private Animator anim;
        public GameObject presstext;
        public bool playerEntred;
        public static bool talking;

        void Start()
        {
            talking = false;
            anim = presstext.GetComponent<Animator>();
            playerEntred = false;
            presstext.SetActive(false);
        }

        void Update()
        {
            if (playerEntred)
            {


                if (!talking)
                {
                    presstext.SetActive(true);
                }
                if (Input.GetButtonDown("Fire"))
                {
                    presstext.SetActive(false);
                    talking = true;
                    // Destroy(this) removes only this component, so the GameObject stays and
                    // talking keeps its value.
                    Destroy(this);

                }
            }
        }

        void OnTriggerEnter2D(Collider2D coll)
        {
            if (coll.tag == "Player")
            {
                playerEntred = true;
            }
        }

        void OnTriggerExit2D(Collider2D other)
        {
            if (other.tag == "Player")
            {
                playerEntred = false;
                presstext.SetActive(false);
            }
        }
    }
