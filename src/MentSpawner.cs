/*
 * Spawns ments at random spawn points under the persons parent, switching mode on MentBehavior's
 * static isAlarm and PoliceCount. With the alarm up and no police counted, a wave of PoliceMax
 * spawns fires every 4 seconds, and the next wave is one larger. Without the alarm, one spawn
 * fires each time MainGameScore.forMentCount reaches the next threshold, a multiple of 4.
 * resetMentSpawn restores the starting values.
 */
using UnityEngine;

public class MentSpawner : MonoBehaviour
{
    float tmr;

    public Transform[] spawnPoints;
    public GameObject mentSneakyPrefab;
    int i;

    int sneakyMentCount = 4;

    HeroBehavior player;
    bool lastMent;

    public Transform persons;



    public int PoliceMax;


    // Use this for initialization
    void Start()
    {
        player = FindObjectOfType<HeroBehavior>();

        PoliceMax = 1;
    }

    void FixedUpdate()
    {

        if (MentBehavior.isAlarm && MentBehavior.PoliceCount <= 0)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so tmr counts game
            // seconds.
            tmr += Time.deltaTime;
            if (tmr >= 4f)
            {
                //Player is caught by visions!
                for (i = 0; i < PoliceMax; i++)
                {
                    createSneakyMent();
                    tmr = 0f;
                }

                PoliceMax++;
                //big police wave!
            }
        }

        else if (!MentBehavior.isAlarm && !player.isDied)
        {
            //Normal spawn
            if (MainGameScore.forMentCount >= sneakyMentCount && sneakyMentCount < 17)
            {
                // Thresholds step 4, 8, 12, 16; after the spawn at 16 the threshold is 20, and
                // normal spawns stop until the block below lowers it.
                createSneakyMent();
            }
            // Example: PoliceCount 1 and PoliceMax 3 give threshold 8, forMentCount 4 and
            // PoliceMax 2, so the next normal spawn needs four more counts.
            if (PoliceMax > 1 && MentBehavior.PoliceCount + 1 < PoliceMax && MentBehavior.PoliceCount < 4)
            {
                sneakyMentCount = (MentBehavior.PoliceCount + 1) * 4;
                MainGameScore.forMentCount = sneakyMentCount - 4;
                PoliceMax = MentBehavior.PoliceCount + 1;
            }




        }
    }


    void createSneakyMent()
    {
        Transform spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
        Instantiate(mentSneakyPrefab, spawnPoint.position, spawnPoint.rotation, persons);

        Debug.Log("MentBehavior.PoliceCount " + MentBehavior.PoliceCount);
        if (PoliceMax <= MentBehavior.PoliceCount + 1 && !MentBehavior.isAlarm)
        { PoliceMax++; }

        sneakyMentCount += 4;
    }

    public void resetMentSpawn()
    {
        MentBehavior.PoliceCount = 0;
        PoliceMax = 1;
        sneakyMentCount = 4;
        tmr = 0f;
        lastMent = false;
    }



}
