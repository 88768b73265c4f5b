/*
 * A pickup that stores a 0 or 1 flag under keyName in PlayerPrefs and resets the zombie kill
 * counters for each level. Start always clears the flag. Pressing Fire while the player is inside
 * the trigger sets the flag to 1 and removes the pickup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class takeSecretKey : MonoBehaviour {

    public string keyName;
    private bool areIn;

    public int level;
	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt(keyName, 0);
        // Level 1 resets every counter and deletes Sock. Other levels reset DeadZombies only when
        // NextZombieLevel differs from level, and level 2 also sets SecondLevelStartZombies to 1.
        if (level == 1)
        {
            PlayerPrefs.SetInt("DeadZombies", 0);
            PlayerPrefs.SetInt("SecondLevelStartZombies", 0);
            PlayerPrefs.DeleteKey("Sock");

        }
        else if (PlayerPrefs.GetInt("NextZombieLevel") != level)
        {
            Debug.Log("Скидываем хуйню на уровне " + SceneManager.GetActiveScene().name + " | левел = " + level + " | имя геймобж = " + gameObject.name);
            if (level == 2)
            {
                PlayerPrefs.SetInt("SecondLevelStartZombies", 1);
            }
            PlayerPrefs.SetInt("DeadZombies", 0);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        Debug.Log("NextZombieLevel " + PlayerPrefs.GetInt("NextZombieLevel") +
            " | DeadZombies " + PlayerPrefs.GetInt("DeadZombies") +
            " | LevelDeadZombies " + PlayerPrefs.GetInt("LevelDeadZombies"));
        if (areIn && Input.GetButtonDown("Fire"))
        {
            // Destroy takes effect after the current frame, so the SetInt below still runs.
            Destroy(gameObject);
            PlayerPrefs.SetInt(keyName, 1);
        }
	}
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag.Equals("Player"))
        {
            areIn = true;
        }
    }
    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag.Equals("Player"))
        {
            areIn = false;
        }
    }
}
