/*
 * Drives the pause menu. "Pause" toggles between paused (time scale 0, audio paused, menu shown)
 * and running. While paused, "Skip" first closes the quit/main-menu prompt or the controls panel,
 * then leaves the pause. isPause is static, so other scripts such as the inventory read it to
 * refuse input. The music and sound mute choices live in PlayerPrefs as 0/1 flags and are applied
 * again in Start. Texts switch to Russian when the "Rus" pref is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ZombieMain2Pause : MonoBehaviour
{
    public GameObject pauseUI;
    public GameObject control;
    public GameObject dialogScreen;

    public Text dialogQuestion;
    public Text musicText;
    public Text audioText;

    public string quitString;
    public string mainMenuString;
    public string quitStringRus;
    public string mainMenuStringRus;
    string musicOff;
    string musicOn;
    string audioOff;
    string audioOn;

    public static bool isPause;

    public string sceneName;
    public AudioSource audioSource;
    bool isMute;
    bool isQuit;
    bool isDialogScreen;
    bool isMusicMute;

    public bool isPauseEnable;
    public bool isPlayerDead;
    public bool isPauseRestart; //if player go to the scene when sees anything

    public Button muteSoundButton;
    public Button muteMusicButton;
    public Button resumeBut;
    public ZombieSelectButton selectButton;

    public bool isTextButtons;

    float tmr;

    void Start()
    {
        // An empty sceneName makes Restart reload the scene this object is in.
        if (sceneName == string.Empty) 
        { 
            sceneName = SceneManager.GetActiveScene().name;
        }

        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            quitString = quitStringRus;
            mainMenuString = mainMenuStringRus;
            musicOff = "Музыка: Выкл";
            musicOn = "Музыка: Вкл";
            audioOff = "Звук: Выкл";
            audioOn = "Звук: Вкл";
        }
        else
        {
            musicOff = "Music: Off";
            musicOn = "Music: On";
            audioOff = "Sounds: Off";
            audioOn = "Sounds: On";
        }

        // Start always re-enables pausing and ends with Resume, so the scene begins running at
        // time scale 1 with audio unpaused.
        isPauseEnable = true;

        pauseUI.SetActive(false);

        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }

        checkMuteMusic();
        checkMuteAudio();

        Resume();
    }

    void LateUpdate()
    {
        // A nonzero tmr means antiFartResume is pending, and all pause input is ignored until it
        // expires. Example: a call at 10.0 s flips isPause to true and sets tmr to 10.15, and the
        // first LateUpdate after 10.15 flips isPause back to false.
        if (tmr != 0)
        {
            if (tmr < Time.time)
            {
                isPause = !isPause;
                tmr = 0;
            }
            return;
        }

        // isPauseRestart is set from outside. Resume followed by antiFartResume keeps time running
        // but holds isPause true for 0.15 s, and during that time this method and any reader of
        // isPause ignore input.
        if (isPauseRestart)
        {
            Resume();
            antiFartResume();
            isPauseRestart = false;
        }

        if (Input.GetButtonDown("Pause") && isPauseEnable)
        {
            // With a prompt or the controls panel open, Pause only closes it, and the game stays
            // paused until the next press.
            if (isDialogScreen) { cancelQuitOrMain(); control.SetActive(false); } //if click pause we close any windows(quit, control) if they opened
                                                                         //and return to play game :)
            else turnPause();
        }
        else
        {
            // Skip only closes things while paused, and the menu only while the pause may be left.
            if (isPause && Input.GetButtonDown("Skip"))
            {
                if (isDialogScreen) { cancelQuitOrMain(); control.SetActive(false); }
                else if (isPauseEnable) turnPause();
            }
        }
    }

    public void Resume()
    {
        AudioListener.pause = false;
        isPause = false;
        pauseUI.SetActive(false);
        Time.timeScale = 1f;
    }

    public void antiFartResume() //if player go to another scene we dont see black windows and so on
    {
        // The flag is flipped rather than set, so this is meant to follow Resume, which leaves
        // isPause false.
        isPause = !isPause;
        tmr = Time.time + 0.15f;
    }

    public void Restart()
    {
        isPause = false;
        // Restart clears the LevelDeadZombies pref. RestartWithParam leaves that pref alone and
        // sets the named pref to 1 before reloading.
        PlayerPrefs.SetInt("LevelDeadZombies", 0);
        Time.timeScale = 1f;
        SceneManager.LoadScene(sceneName);
    }

    public void RestartWithParam(string str)
    {
        isPause = false;
        Time.timeScale = 1f;
        PlayerPrefs.SetInt(str, 1);
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// MainMenu leaves isQuit false, so confirming goes to the menu scene. Only appQuit sets
    /// isQuit, and cancelQuitOrMain clears it.
    /// </summary>
    public void MainMenu()
    {
        dialogScreen.SetActive(true);
        isDialogScreen = true;
        dialogQuestion.text = mainMenuString;
    }

    public void appQuit()
    {
        dialogScreen.SetActive(true);
        dialogQuestion.text = quitString;
        isQuit = true;
        isDialogScreen = true;
    }

    public void submitQuitOrMainMenu()
    {
        if (isQuit)
        {
            PlayerPrefs.SetInt("Intro", 0);
            Application.Quit();
        }
        else
        {
            // Time scale and listener pause are global and stay in effect after a scene load, so
            // both are undone here.
            Time.timeScale = 1f;
            SceneManager.LoadScene("Menu");
            AudioListener.pause = false;
        }
        isPause = false;
        PlayerPrefs.SetInt("LevelDeadZombies", 0);
    }

    public void cancelQuitOrMain()
    {
        isQuit = false;
        isDialogScreen = false;
        dialogScreen.SetActive(false);
        selectButton.selectButton(); // When we return from control or main menu or quit window the button stops highlighting. I am fixing it here. More in ZombiSelectButton script
    }

    public void muteMusic()
    {
        // Subtracting from 1 toggles the 0/1 flag. A key that was never set reads as 0, so the
        // first press mutes.
        PlayerPrefs.SetInt("MusicMute", 1 - PlayerPrefs.GetInt("MusicMute"));
        checkMuteMusic();
    }

    void checkMuteMusic()
    {
        if (PlayerPrefs.GetInt("MusicMute") == 1)
        {
            audioSource.mute = true;
            if (!isTextButtons)
            {
                buttonColor(muteMusicButton, true);
            }
            musicText.text = musicOff;
        }
        else
        {
            audioSource.mute = false;
            if (!isTextButtons)
            {
                buttonColor(muteMusicButton, false);
            }
            musicText.text = musicOn;
        }
    }

    public void muteAudio()
    {
        PlayerPrefs.SetInt("AudioMute", 1 - PlayerPrefs.GetInt("AudioMute"));
        checkMuteAudio();
    }

    void checkMuteAudio()
    {
        if (PlayerPrefs.GetInt("AudioMute") == 1)
        {
            // Sound mute zeroes the global listener volume, which silences music as well. Music
            // mute only mutes audioSource.
            AudioListener.volume = 0;
            if (!isTextButtons)
            {
                buttonColor(muteSoundButton, true);
            }
            audioText.text = audioOff;
        }
        else
        {
            AudioListener.volume = 1;
            if (!isTextButtons)
            {
                buttonColor(muteSoundButton, false);
            }
            audioText.text = audioOn;
        }
    }


    void buttonColor(Button button, bool isMute)
    {
        if (isMute)
        {
            // A muted button takes its own disabled tint, and an unmuted one is plain white.
            button.GetComponent<Image>().color = button.colors.disabledColor;
        }
        else
        {
            button.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
    }


    public void turnPause() //reversing boolean if player press button "pause"
    {
        isPause = !isPause;

        if (isPause)
        {
            AudioListener.pause = true;
            pauseUI.SetActive(true);
            Time.timeScale = 0f;
            // If the player is dead, pausing locks itself. With isPauseEnable false, neither Pause
            // nor Skip can call turnPause again, and the Resume button is made unclickable.
            if (isPlayerDead)
            {
                isPauseEnable = false;
                if (resumeBut != null)
                {
                    resumeBut.interactable = false; //resume button dont clickable if player is dead
                }
            }
        }
        else if (!isPause)
        {
            Resume();
        }
    }

    /// <summary>
    /// Setting isDialogScreen makes Pause and Skip close the controls panel instead of unpausing.
    /// </summary>
    public void checkControl()
    {
        control.SetActive(true);
        isDialogScreen = true;
    }

    public void turnOffControl()
    {
        resumeBut.GetComponent<ZombieSelectButton>().selectButton(); // Again, button stops highligting when return from custom UI object. Explanation in ZombieSelectButton Script
        control.SetActive(false);
        isDialogScreen = false;
    }
}
