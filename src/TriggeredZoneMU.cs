/*
 * When the player's non-trigger collider enters, sets the player's maxSpeed to 0 and sets
 * HeroBehaviorMGF.OnPause and the static talking flag. It also saves GG's x position under the
 * "GGX" pref. Start clears talking, isCutSceneOff and HeroBehaviorMGF.talk.
 */
using UnityEngine;

public class TriggeredZoneMU : MonoBehaviour {
    public GameObject GG;
    private GameObject TriggeredZone;
    private HeroBehaviorMGF player;
    public static bool talking;
    public static bool isCutSceneOff = false;
    // Use this for initialization
    void Start()
    {
        isCutSceneOff = false;
        talking = false;
        player = GG.GetComponent<HeroBehaviorMGF>();
        HeroBehaviorMGF.talk = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && !col.isTrigger)
        {
            player.maxSpeed = 0f;
         

            HeroBehaviorMGF.OnPause = true;
            PlayerPrefs.SetFloat("GGX", GG.transform.position.x);
            talking = true;
        }
    }
}
