/*
 * Keeps the score for a run by watching the NPC, Fitman and Ment counts that other code raises in
 * PlayerPrefs. Each frame Update compares each stored count with a local copy, and compareFarted
 * turns any rise into points, multipliers, streak counters and maybe a booster spawn. The static
 * score, factor, sneakFactor, boostFactor and streak counts are shared with other classes, and
 * resetMainScore puts them back to their starting values. fartCountSum is called from outside to
 * pay a combo bonus for the kills gathered in fartCount. Start must run first, since it snapshots
 * the counts and finds the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class MainGameScore : MonoBehaviour
{
    /// <summary>
    /// Points for the current run only; the lifetime total lives in the SumScore pref.
    /// </summary>
    public static int score;

    public int ScoreForNPC;
    public int ScoreForFitman;
    public int ScoreForMent;

    public string[] multiplyFartTexts;
    public string[] multiplyFartTextsRus;

    /// <summary>
    /// Kill multiplier, raised by each kill in compareFarted and capped at 6.
    /// </summary>
    public static int factor = 1;
    /// <summary>
    /// Stealth multiplier from 1 to 4, set from dontHurtCount only while no alarm is raised, and
    /// lowered again only by resetMainScore.
    /// </summary>
    public static int sneakFactor = 1;

    public static int boostFactor = 1;

    int difference;
    float tmr;
    float steamTmr;

    public static int dontHurtCount;
    public static int forMentCount;

    private float boosterLifeTmr;
    private float blinkTmr;

    private HeroBehavior player;
    private int killCountForBoost;

    public GameObject newRecord;

    public GameObject multiplyFart;
    Text[] multiplyFartText;
    public Text text;
    public Text factorText;
    public Text sneakyFactorText;
    public Text totalScore;
    public Text TopScore;
    public Text Civilians;
    public Text Police;
    public Text Butch;

    public GameObject noise;

    //другое
    public GameObject[] boosters;
    int numNPC;
    int numFitman;
    int numMent;

    int startNumNPC;
    int startNumFitman;
    int startNumMent;
    public static int fartCount;

    int randomKills;

    GameObject sceneBooster;
    Sprite boosterSprite;
    SpriteRenderer spriteRenderBooster;
    public List<GameObject> openBoosters;

    AudioSource audioSource;

    void Start()
    {
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            multiplyFartTexts = multiplyFartTextsRus;
        }
        audioSource = GetComponent<AudioSource>();
        addOpenBoosters();
        // The Steam checks in Update wait 3 seconds after start and then repeat every 3 seconds
        // rather than every frame.
        steamTmr = Time.time + 3;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehavior>();
        multiplyFartText = multiplyFart.GetComponentsInChildren<Text>();
        numFitman = PlayerPrefs.GetInt("NumFitman");
        numMent = PlayerPrefs.GetInt("NumMent");
        numNPC = PlayerPrefs.GetInt("NumNPC");

        // Snapshots of the counts at start, so the HUD can show kills for this session as current
        // minus start.
        startNumNPC = numNPC;
        startNumFitman = numFitman;
        startNumMent = numMent;
        
        // Random.Range with ints excludes the top, so this is 0 to 5 and a booster needs 4 to 9
        // counted kills (see giveBoost).
        randomKills = Random.Range(0, 6);
    }

    // Update is called once per frame
    void Update()
    {
        // An InvalidOperationException from the Steam block is swallowed so the scoring below
        // still runs that frame.
        try
        {
            if (steamTmr < Time.time)
            {
                int fitmanNum = PlayerPrefs.GetInt("NumFitman") - startNumFitman;
                // A session count: 10 Fitman kills since Start.
                if (fitmanNum >= 10)
                {
                    SteamUserStats.SetAchievement("ACH_FITMAN_10");
                    SteamUserStats.StoreStats();
                }

                // Unlike the Fitman check, this uses the total local count, not the count since
                // Start.
                if (numMent >= 50)
                {
                    SteamUserStats.SetAchievement("ACH_POLICE_50");
                    SteamUserStats.StoreStats();
                }
                steamTmr = Time.time + 3;
            }
        }
        catch (System.InvalidOperationException) { }
        
        //Замер пукнушитх человек начало
        numFitman = compareFarted(PlayerPrefs.GetInt("NumFitman"), numFitman, ScoreForFitman);

        // Each call returns the new local count, so a rise is scored in one frame only.
        numMent = compareFarted(PlayerPrefs.GetInt("NumMent"), numMent, ScoreForMent);

        //замена людей на подсчёт очков начало
        numNPC = compareFarted(PlayerPrefs.GetInt("NumNPC"), numNPC, ScoreForNPC);
        //замена людей на подсчёт очков конец

        //Замер пукнушитх человек конец

        if (PlayerPrefs.GetInt("TopScore") < score)
        {
            // Written each frame the record is beaten; the newRecord banner stays on until
            // resetMainScore.
            PlayerPrefs.SetInt("TopScore", score);
            newRecord.SetActive(true);
        }

        // tmr of 0 means no banner is timed; fartCountSum sets it 1.5 seconds ahead.
        if (tmr != 0 && tmr < Time.time)
        {
            tmr = 0;
            multiplyFart.SetActive(false);
        }

        // score & factor начало
        totalScore.text = PlayerPrefs.GetInt("SumScore").ToString();
        sneakyFactorText.text = "X" + sneakFactor;
        factorText.text = "X" + factor;
        text.text = string.Empty + score;
        // score & factor конец

        //пареметры пользвователя начало
        TopScore.text = PlayerPrefs.GetInt("TopScore").ToString();
        Civilians.text = (PlayerPrefs.GetInt("NumNPC") - startNumNPC).ToString();
        Police.text = (PlayerPrefs.GetInt("NumMent") - startNumMent).ToString();
        Butch.text = (PlayerPrefs.GetInt("NumFitman") - startNumFitman).ToString();
        //пареметры пользвователя конец

        if (sceneBooster != null)
        {
            // A booster lives 5 seconds and blinks during its last 2.
            if (boosterLifeTmr < Time.time)
            {
                Destroy(sceneBooster);
            }
            else if (boosterLifeTmr - 2 < Time.time)
            {
                // Blink trace: at time t the sprite hides and blinkTmr becomes t+0.1, so it shows
                // until t+0.1, hides until t+0.2, then the cycle restarts with about 0.1 s on and
                // 0.1 s off.
                if(blinkTmr < Time.time)
                {
                    spriteRenderBooster.sprite = null;
                    if (blinkTmr + 0.1f < Time.time)
                    {
                        blinkTmr = Time.time + 0.1f;
                    }
                }
                else
                {
                    spriteRenderBooster.sprite = boosterSprite;
                }
            }
        }
    }

    /// <summary>
    /// Pays a combo bonus when more than one kill is in fartCount and does not reset fartCount
    /// itself. Example: fartCount 3 with boostFactor 2 gives 2000 × 2 = 4000, shown with text index
    /// 1.
    /// </summary>
    public void fartCountSum()
    {
            if (fartCount > 1)
            {
                int bonus;
                switch (fartCount)
                {
                    case 2:
                        bonus = 500;
                        break;
                    case 3:
                        bonus = 2000;
                        break;
                    case 4:
                        bonus = 5000;
                        break;
                    case 5:
                        bonus = 15000;
                        break;
                    case 6:
                        bonus = 25000;
                        break;
                    default:
                        // Seven or more kills all pay 40000 and grant the achievement.
                        bonus = 40000;
                        SteamUserStats.SetAchievement("ACH_FARTLIKE");
                        SteamUserStats.StoreStats();
                        break;
                }
                bonus *= boostFactor;

                tmr = Time.time + 1.5f;
                // The index fartCount-2 is clamped to the last text, so larger combos reuse the
                // final phrase.
                if (fartCount - 2 < multiplyFartTexts.Length)
                {
                    foreach (Text m in multiplyFartText)
                    {
                        m.text = multiplyFartTexts[fartCount - 2] + " +" + bonus;
                    }
                }
                else
                {
                    foreach (Text m in multiplyFartText)
                    {
                        m.text = multiplyFartTexts[multiplyFartTexts.Length-1] + " +" + bonus;
                    }
                }
                multiplyFart.SetActive(true);

                score += bonus;

                // The bonus also goes to the lifetime SumScore, as kill points do in
                // compareFarted.
                PlayerPrefs.SetInt("SumScore", PlayerPrefs.GetInt("SumScore") + bonus);
            }
     }

    /// <summary>
    /// Scores the rise from numPersonLocal to numPersonPref. add uses factor before it is raised:
    /// 100 points, factor 2, one kill and the other factors at 1 give 200, then factor becomes 3.
    /// giveBoost runs before the kill is added to killCountForBoost, so its check sees the earlier
    /// count.
    /// </summary>
    private int compareFarted(int numPersonPref, int numPersonLocal, int scoreForPerson)
    {
        if (numPersonLocal != numPersonPref)
        {
            giveBoost();
            // Integer division: 250 points add 3 to deadTmr, 50 points add 1.
            player.deadTmr += (scoreForPerson / 100 + 1);
            difference = numPersonPref - numPersonLocal;
            // Kills made during a fly attack do not count toward a booster spawn.
            if (!player.isFlyAttack)
            {
                killCountForBoost += difference;
            }
            forMentCount += difference;
            dontHurtCount += difference;
            fartCount += difference;
            int add = scoreForPerson * factor * difference * sneakFactor * boostFactor;

            score += add;
            PlayerPrefs.SetInt("SumScore", PlayerPrefs.GetInt("SumScore") + add);

            // Two kills at factor 5 would give 7, so the value is clamped back to 6.
            if (factor < 6)
            {
                factor += difference;
                if (factor > 6)
                {
                    factor = 6;
                }
            }

            // Both checks repeat on every later kill while the streak stays above the limit.
            if (dontHurtCount > 29)
            {
                SteamUserStats.SetAchievement("ACH_FARTSTREAK_30");
                SteamUserStats.StoreStats();
            }
            if (dontHurtCount > 9)
            {
                SteamUserStats.SetAchievement("ACH_FARTSTREAK_10");
                SteamUserStats.StoreStats();
            }

            // During an alarm sneakFactor keeps its current value.
            if (!MentBehavior.isAlarm)
            {
                if (dontHurtCount > 16)
                {
                    sneakFactor = 4;
                }
                else if (dontHurtCount > 8)
                {
                    sneakFactor = 3;
                }
                else if (dontHurtCount > 4)
                {
                    sneakFactor = 2;
                }
            }
            return numPersonPref;
        }
        return numPersonLocal;
    }

    //бонусы начало
    void giveBoost()
    {
        // A booster spawns only if the player has none active, none is on screen, the random kill
        // threshold is passed and at least one booster is unlocked.
        if (!player.isBooster && killCountForBoost > randomKills + 3 && sceneBooster == null && openBoosters.Count != 0)
        {
            randomKills = Random.Range(0, 6);
            // The same random value sets both y and z.
            float randomY = Random.Range(-0.73f, 0.38f);
            sceneBooster = Instantiate(openBoosters[Random.Range(0, openBoosters.Count)],
                new Vector3(Random.Range(-1.3f, 1.3f), randomY, randomY),
                Quaternion.identity);
            killCountForBoost = 0;
            boosterLifeTmr = Time.time + 5f;
            spriteRenderBooster = sceneBooster.GetComponent<SpriteRenderer>();
            // The original sprite is kept so the blink in Update can restore it.
            boosterSprite = spriteRenderBooster.sprite;
            audioSource.Play();
        }
    }
    //бонусы конец

    public void resetMainScore()
    {
        killCountForBoost = 0;
        if (sceneBooster != null)
        {
            Destroy(sceneBooster);
        }
        dontHurtCount = 0;
        fartCount = 0;
        score = 0;
        factor = 1;
        sneakFactor = 1;
        boostFactor = 1;
        tmr = 0;
        multiplyFart.SetActive(false);
        newRecord.SetActive(false);
        forMentCount = 0;
    }

    /// <summary>
    /// Rebuilds the list of unlocked boosters from PlayerPrefs and is called again whenever a
    /// reward is unlocked.
    /// </summary>
    public void addOpenBoosters()
    {
        // Cleared first so repeat calls do not add the same booster twice.
        openBoosters.Clear();
        if (PlayerPrefs.GetInt("BlueTablet") > 0)
        {
            // With BlueTablet set, only boosters[8] can spawn, so the array needs at least nine
            // entries.
            openBoosters.Add(boosters[8]);
        }
        else
        {
            string boost = "BerserkBoost";
            // The key for index i is set at the end of the pass before it: 0 Berserk, 1 God, 2
            // Green, 3 Med, 4 Sneaky, 5 Speed, 6 Baby, 7 Multy. The last entry is never reached
            // here.
            for (int i = 0; i < boosters.Length - 1; i++)
            {
                if (PlayerPrefs.GetInt(boost) > 0)
                {
                    openBoosters.Add(boosters[i]);
                }

                switch (i)
                {
                    case 0:
                        boost = "GodBoost";
                        break;
                    case 1:
                        boost = "GreenBoost";
                        break;
                    case 2:
                        boost = "MedBoost";
                        break;
                    case 3:
                        boost = "SneakyBoost";
                        break;
                    case 4:
                        boost = "SpeedBoost";
                        break;
                    case 5:
                        boost = "BabyBoost";
                        break;
                    case 6:
                        boost = "MultyBoost";
                        break;
                }
            }
        }
    }
}
