/*
 * Restores the saved window size at start and lets F1, F2 and F3 shrink, reset or grow it in 16:9
 * steps. Each choice is saved to PlayerPrefs under Width, Height and Full. The public statics
 * Width and Height hold the last size that F1 or F3 computed. When the Developer preference is 1,
 * function and letter keys also load named scenes directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MainGameResolution : MonoBehaviour
{
    public static int Width;
    public static int Height;
    public static bool Full;
    // Start is called before the first frame update
    void Start()
    {
        // A stored Width of 0 counts as no saved size, so the standard size is used and saved
        // instead.
        if ((PlayerPrefs.HasKey("Width")) && (PlayerPrefs.GetInt("Width") != 0) && (PlayerPrefs.HasKey("Height")))
        {
            // Full is stored as the string "true" or "false" and converted back to a bool here.
            Screen.SetResolution(PlayerPrefs.GetInt("Width"), PlayerPrefs.GetInt("Height"), System.Convert.ToBoolean(PlayerPrefs.GetString("Full")));
        }
        else
        {
            setStandartResolution();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each side loses 15 units of 16 or 9, and integer division also snaps odd sizes to 16:9.
        // For example, 848x477 becomes (53-15)*16 = 608 by (53-15)*9 = 342. The check against 162
        // stops F1 once the floor is reached.
        if (Input.GetKeyDown(KeyCode.F1) && Screen.height != 162)
        {
            Width = (Screen.width / 16 - 15) * 16;
            Height = (Screen.height / 9 - 15) * 9;
            // Below the floor the window is set to 288x162, which is 18 units each way. This
            // branch leaves the stored Full value as it was.
            if (Height < 162)
            {
                Screen.SetResolution(288, 162, false);
                PlayerPrefs.SetInt("Width", 288);
                PlayerPrefs.SetInt("Height", 162);
                PlayerPrefs.Save();
            }
            else
            {
                // Shrinking always ends in windowed mode, so Full is saved as false.
                Screen.SetResolution(Width, Height, false);
                PlayerPrefs.SetString("Full", "false");
                PlayerPrefs.SetInt("Width", Width);
                PlayerPrefs.SetInt("Height", Height);
                PlayerPrefs.Save();
            }
        }

        if (Input.GetKeyDown(KeyCode.F2))
        {
            setStandartResolution();
        }

        if (Input.GetKeyDown(KeyCode.F3))
        {
            // F3 does nothing once the window height already equals the monitor's current height.
            if (Screen.height != Screen.currentResolution.height)
            {
                // Grows by 15 units. For example, 848x477 becomes 68*16 = 1088 by 68*9 = 612.
                Width = (Screen.width / 16 + 15) * 16;
                Height = (Screen.height / 9 + 15) * 9;
                // If the grown height would pass the monitor height, the game goes fullscreen at
                // the monitor's own resolution instead and saves Full as true.
                if (Height > Screen.currentResolution.height)
                {
                    Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
                    PlayerPrefs.SetInt("Width", Screen.currentResolution.width);
                    PlayerPrefs.SetInt("Height", Screen.currentResolution.height);
                    PlayerPrefs.SetString("Full", "true");
                    PlayerPrefs.Save();
                }
                else
                {
                    Screen.SetResolution(Width, Height, false);
                    PlayerPrefs.SetInt("Width", Width);
                    PlayerPrefs.SetInt("Height", Height);
                    PlayerPrefs.Save();
                }
            }
        }

        // Input.anyKeyDown gates the scene shortcuts. The else-if chain then loads at most one
        // scene per frame, taking the first listed key when several are pressed together.
        if ((PlayerPrefs.GetInt("Developer") == 1) && Input.anyKeyDown)
        {
            if (Input.GetKeyDown(KeyCode.F5))
            {
                SceneManager.LoadScene("FlyStart");
            }
            else
            if (Input.GetKeyDown(KeyCode.F6))
            {
                SceneManager.LoadScene("MGF_logo");
            }
            else
            if (Input.GetKeyDown(KeyCode.F7))
            {
                SceneManager.LoadScene("Zombie_Quest");
            }
            else
            if (Input.GetKeyDown(KeyCode.F8))
            {
                SceneManager.LoadScene("ZombieOutside1");
            }
            else
            if (Input.GetKeyDown(KeyCode.F9))
            {
                SceneManager.LoadScene("ZombieOutside2new");
            }
            else
            if (Input.GetKeyDown(KeyCode.F10))
            {
                SceneManager.LoadScene("ZombieOutside3");
            }
            else
            if (Input.GetKeyDown(KeyCode.F11))
            {
                SceneManager.LoadScene("Final");
            }
            else
            if (Input.GetKeyDown(KeyCode.P))
            {
                SceneManager.LoadScene("MGF_BOSS");
            }
            else
            if (Input.GetKeyDown(KeyCode.O))
            {
                SceneManager.LoadScene("MGF_UNDER");
            }
            else
            if (Input.GetKeyDown(KeyCode.L))
            {
                SceneManager.LoadScene("MGF_PRE_LADDER");
            }
            else
            if (Input.GetKeyDown(KeyCode.M))
            {
                SceneManager.LoadScene("MGF_END");
            }
        }
    }


    /// <summary>
    /// F2 and a first run with no saved size both land here. The size is 848x477 windowed, which is
    /// 53 units of 16 by 53 of 9, and it is saved so that the next Start restores it.
    /// </summary>
    void setStandartResolution()
    {
        
        Screen.SetResolution(848, 477, false);
        PlayerPrefs.SetInt("Width", 848);
        PlayerPrefs.SetInt("Height", 477);
        PlayerPrefs.SetString("Full", "false");
        PlayerPrefs.Save();
    }
}
