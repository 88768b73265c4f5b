/*
 * Unlocks stages and boosters from lifetime score and deaths while the static isCheck is set by
 * other code. Each check grants at most one reward, sets its pref to 1, rebuilds the MainGameScore
 * booster list and shows a popup. While a popup is open, checks pause until Fire closes it, then
 * the next reward is tried. isCheck clears once nothing is left to grant.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class openBoostersStageMainScript : MonoBehaviour
{
    private MainGameScore score;
    public GameObject openBoost;
    public GameObject openStage;

    public Image boostSprite;
    public GameObject stageTexts;
    private HeroBehavior player;

    public static bool isCheck;
    bool isBoostOn;
    bool isStageOn;

    public Sprite babyBoost;
    public Sprite godBoost;
    public Sprite multyBoost;
    public Sprite speedBoost;

    string fartX;
    string msf;

    void Start()
    {
        // BlueTablet is granted at start only when SneakyBoost is unlocked and neither QuestOpen
        // nor BlueTablet is set.
        if(isNotOpen("QuestOpen") && isNotOpen("BlueTablet") && !isNotOpen("SneakyBoost"))
        {
            setIntPlayerPrefsOn("BlueTablet");
        }
        score = GetComponent<MainGameScore>();
        player = GetComponent<HeroBehavior>();
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            fartX = "Пердеж-М";
            msf = "Метал Пахнет Пердежом";
        }
        else
        {
            fartX = "FartX";
            msf = "Metal Smell Fart";
        }
    }

    void Update()
    {
        // A development build's test key; a release build gives no free score.
        if (Debug.isDebugBuild && Input.GetKeyDown("z"))
        {
            PlayerPrefs.SetInt("SumScore", PlayerPrefs.GetInt("SumScore") + 10000);
        }
        // An open popup blocks the checks below until Fire closes it.
        if (isBoostOn)
        {
            if(Input.GetButtonDown("Fire"))
            {
                openBoost.SetActive(false);
                isBoostOn = false;
            }
        }
        else if (isStageOn)
        {
            if (Input.GetButtonDown("Fire"))
            {
                openStage.SetActive(false);
                isStageOn = false;
            }
        }
        else if (isCheck)
        {
            // Branch order sets priority: the first match wins, so GodBoost at 60000 is granted
            // before MultyBoost at 160000 on a later pass.
            if(isNotOpen("BabyBoost") && PlayerPrefs.GetInt("MainDeathCount") > 9)
            {
                steamSetAchiv("ACH_BOOST_BABY");
                setIntPlayerPrefsOn("BabyBoost");
                turnOnBoostAward(babyBoost);
            }
            else if(isNotOpen("FlyOpen") && sumScoreCompare(30000))
            {
                // Reaching the FlyOpen stage also unlocks MedBoost.
                setIntPlayerPrefsOn("FlyOpen");
                setIntPlayerPrefsOn("MedBoost");
                turnOnStageAward(fartX);
            }
            else if (isNotOpen("MGSOpen") && !isNotOpen("GreenBoost") && sumScoreCompare(100000))
            {
                setIntPlayerPrefsOn("MGSOpen");
                turnOnStageAward(msf);
            }
            else if (isNotOpen("GodBoost") && sumScoreCompare(60000))
            {
                steamSetAchiv("ACH_BOOST_GOD");
                setIntPlayerPrefsOn("GodBoost");
                turnOnBoostAward(godBoost);
            }
            else if(isNotOpen("MultyBoost") && sumScoreCompare(160000))
            {
                steamSetAchiv("ACH_BOOST_MULTI");
                setIntPlayerPrefsOn("MultyBoost");
                turnOnBoostAward(multyBoost);
            }
            else if(isNotOpen("SpeedBoost") && sumScoreCompare(260000))
            {
                steamSetAchiv("ACH_BOOST_SPEED");
                setIntPlayerPrefsOn("SpeedBoost");
                turnOnBoostAward(speedBoost);
            }
            else
            {
                // Nothing was granted this pass, so checking stops until isCheck is set again.
                isCheck = false;
            }
        }
    }
    private void steamSetAchiv(string name)
    {
        SteamUserStats.SetAchievement(name);
        SteamUserStats.StoreStats();
    }
    private void turnOnBoostAward(Sprite sprite)
    {
        boostSprite.sprite = sprite;
        boostSprite.SetNativeSize();
        openBoost.SetActive(true);
        isBoostOn = true;
    }
    private void turnOnStageAward(string stageName)
    {
        foreach(Text t in stageTexts.GetComponentsInChildren<Text>())
        {
            t.text = stageName;
        }
        openStage.SetActive(true);
        isStageOn = true;
    }
    private bool sumScoreCompare(int num)
    {
        // Strictly greater: a SumScore of exactly 30000 does not pass a 30000 check.
        return PlayerPrefs.GetInt("SumScore") > num;
    }
    private void setIntPlayerPrefsOn(string name)
    {
        PlayerPrefs.SetInt(name, 1);
        // score is null when no MainGameScore sits on the same object; the pref is still written.
        if(score != null)
        {
            score.addOpenBoosters();
        }
    }
    private bool isNotOpen(string name)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a key that was never set counts as
        // not open.
        return PlayerPrefs.GetInt(name) == 0;
    }
}
