/*
 * Drives the pause menu. The Pause button flips the static paused flag unless a dialogue box or
 * camera quake is active, and every Update shows or hides pauseUI and sets Time.timeScale to 0 or
 * 1 from that flag. The buttons clear the flag, reload or leave the scene, toggle global volume
 * and flip a music mute kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class pauseMGF : MonoBehaviour {

    /// <summary>
    /// Static, so musicPause reads the same value and it survives a scene load; the scene-changing
    /// buttons clear it first.
    /// </summary>
    public static bool paused = false;
    public GameObject pauseUI;
    public Text soundText;
    public Text musicText;
    public AudioSource musicSource;

    public bool SoundOn;
    public bool MusicOn;

    // Use this for initialization
    void Start () {

        pauseUI.SetActive(false);
        checkMuteMusic();
    }
	
	// Update is called once per frame
	void Update () {

        // Only exact volumes 1 and 0 update the label.
        if (AudioListener.volume == 1)
        {
            soundText.text = "Sounds: On";
        }
        if (AudioListener.volume == 0)
        {
            soundText.text = "Sounds: Off";
        }

        if (Input.GetButtonDown("Pause"))
        {
            if (TextBoxManager.isTalk == false 
                && TextBoxManager2.isTalk == false 
                && TextBoxManager3.isTalk == false
                && TextBoxManager4.isTalk == false
                && Camera_boss.isQuake == false)
            {
                paused = !paused;
            }
        }

        if (paused == true)
        {
            pauseUI.SetActive(true);
            Time.timeScale = 0f;
        }
        if (paused == false)
        {
            pauseUI.SetActive(false);
            Time.timeScale = 1f;
        }
        


    }
    /// <summary>
    /// Only the flag changes here; Update still runs at timeScale 0 and restores time on its next
    /// pass.
    /// </summary>
    public void Resume()
    {
        paused = false;
    }
    public void Restart()
    {
        paused = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void MainMenu()
    {
        paused = false;
        // Time.timeScale persists across scene loads, so it is restored before leaving.
        Time.timeScale = 1f;
        AudioListener.pause = false;
        SceneManager.LoadScene("Menu");
    }

    public void Sound()
    {
        // Any volume other than 1 counts as off and is set to 1.
        if (AudioListener.volume == 1)
        {
            AudioListener.volume = 0;
            soundText.text = "Sounds: Off";
        }
        else
        {
            AudioListener.volume = 1;
            soundText.text = "Sounds: On";
        }
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void muteMusic()
    {
        // GetInt gives 0 for a missing key, so the first call stores 1 and mutes; each later call
        // swaps 0 and 1.
        PlayerPrefs.SetInt("MusicMute", 1 - PlayerPrefs.GetInt("MusicMute"));
        checkMuteMusic();
    }

    void checkMuteMusic()
    {
        if (PlayerPrefs.GetInt("MusicMute") == 1)
        {
            musicSource.mute = true;
            musicText.text = "Music: Off";
        }
        else
        {
            musicSource.mute = false;
            musicText.text = "Music: On";
        }
    }
}
