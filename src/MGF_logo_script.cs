/*
 * Runs a timed intro screen. It replaces the displayed text with a Russian version when the "Rus"
 * preference is 1 and shows a skip hint from 7 to 12 seconds. It loads scene "MGF_0_V" after 48
 * seconds or on a Fire or Skip button press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MGF_logo_script : MonoBehaviour
{
    public float timer;
    public float tmrSkip;
    public GameObject Skip_Text;
    public Text citia;
    // Use this for initialization
    void Start()
    {
        timer = 0;
        tmrSkip = 0;
        Skip_Text.SetActive(false);
        // GetInt returns 0 for a missing key, so the scene's own text stays unless the flag is
        // exactly 1.
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            citia.text = "Ядерное оружие на сверхсекретной базе, расположенной на острове Шэдоу Ноусес, что находится в Архипелаге Пердежа, было атаковано и захвачено дегенеративными силами прошлого поколения, которые возглавила группировка ФАРТХАУНД.  \nОни требуют, чтобы правительство передало им останки их бывшего лидера Бэд Эсса. Если их требования не будут выполнены в течение 24 часов, они нанесут ядерный удар. ";
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (timer >= 7f)
        {
            Skip_Text.SetActive(true);
        }
        
        // Past 12 s both checks run each frame, activating then deactivating the hint, so it stays
        // hidden.
        if(timer >= 12f)
        {
            Skip_Text.SetActive(false);
        }
       // The timer advances after the hint checks, so they see the previous frame's value.
       timer += Time.deltaTime;
        
        if (timer >= 48f)
        {
            SceneManager.LoadScene("MGF_0_V");
        }

        if(Input.GetButtonDown("Fire") || Input.GetButtonDown("Skip"))
        {
            SceneManager.LoadScene("MGF_0_V");
        }
    }
}
