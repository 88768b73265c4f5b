/*
 * Sets the time scale back to 1, which pausing sets to 0, then loads the easy outside scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZombieEasyModeChange : MonoBehaviour
{
    public void loadEasyMode()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("ZombieOutside2(easy)");
    }
}
