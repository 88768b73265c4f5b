/*
 * Plays a scripted rooftop cutscene as a phase machine inside Update. Boolean flags are checked in
 * priority order: finalScript, isCallHelicopter, isGoToRadio, isStartDialog, then the approach. A
 * set flag for a later phase overrides earlier ones that remain set. The phases run as walking to
 * the roof, a first dialogue, a blackout walk to the radio, a radio dialogue, a scream in the
 * dark, a last line, and teardown. Dialogue lines go through newReplic, which advances the shared
 * textPoint when a text box closes. Movement uses lerp helpers that keep a start point and an
 * accumulated lerp time per object, with the zero vector meaning no move is in progress.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class ZombieCinematic1Script : MonoBehaviour
{
    public Camera cam;
    public GameObject mysteryDamaged;
    public GameObject gamePersons;
    public GameObject cinCanvas;
    public GameObject gamePause;
    Transform camPos;
    public Transform hero;
    public Transform mystery;
    public Transform zombieAss;
    public SceneTextControl mysteryTextControl, heroTextControl, mysteryWithHelTextControl, helicopterTextControl, mysteryDamageTextControl;
    public TextAsset[] texts;
    public TextAsset[] textsRus;
    public TextAsset[] textsHel;
    public TextAsset[] textsHelRus;
    public TextAsset textDamageMys, textDamageMysRus;

    /// <summary>
    /// Index of the current line in whichever text array the active phase reads; each phase resets
    /// it or jumps it forward.
    /// </summary>
    public int textPoint = 0;

    Animator animHeroHelm, mysAnim, mysDamageAnim;
    public Animator blackout, helicRadio;
    public Transform[] heroPoints, camPoints, mysteryPoints;
    public Transform zombieAssPoint;
    /// <summary>
    /// Phase and sub-step flags; Update tests them in a fixed priority order, and the Skip handler
    /// sets them directly to jump between phases.
    /// </summary>
    bool isCallHelicopter, isHeroEndStairs, isHeroOnRoof,
        isCamGoToRoof, isMysteryMeetingHero, isStartDialog,
        isDialogStart, isGoToRadio, isCamOnPlayerFace, isHelDialog
        , isScreamInBlack, lastDialog, finalScript;
    /// <summary>
    /// A zero vector here means no move in progress, so the next translate call captures the
    /// object's current position as its start.
    /// </summary>
    Vector3 lerpHeroStartPoint, lerpCamStartPoint,
        lerpMysteryStartPoint;
    /// <summary>
    /// Static, so it is shared by every instance of this class; it is filled in Start and read when
    /// zombieAss slides in at the end of the radio dialogue.
    /// </summary>
    static Vector3 lerpAssStartPoint;
    /// <summary>
    /// Mostly an absolute Time.time mark for phase timings, but during the radio-dialogue ending it
    /// counts elapsed seconds up from 0.
    /// </summary>
    public float tmr;
    float lerpTimeHero, lerpTimeCam, lerpTimeMystery, tmr1;
    AudioSource audioSource;
    public AudioClip assFartSound, scream;

    void Start()
    {

        // Swaps in the Russian text sets before any dialogue reads them, since Start runs before
        // the first Update.
        if (PlayerPrefs.GetInt("Rus") == 1)
        {
            texts = textsRus;
            textsHel = textsHelRus;
            textDamageMys = textDamageMysRus;
        }

        lerpAssStartPoint = zombieAss.position;
        camPos = cam.GetComponent<Transform>();
        animHeroHelm = hero.GetComponent<Animator>();
        mysAnim = mystery.GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        mysDamageAnim = mysteryDamaged.GetComponent<Animator>();
    }

    void Update()
    {


        // Skip jumps ahead according to the current phase instead of fast-forwarding each line.
        if (Input.GetButtonDown("Skip"))
        {
            if (isCallHelicopter)
            {
                if (lastDialog)
                {
                    // A textPoint of 1 or more makes the next Update skip the final line and go
                    // straight to the hero's exit walk.
                    textPoint = 20;
                    mysteryDamageTextControl.DisableTextBox();
                    mysDamageAnim.SetBool("Talk", false);
                    isDialogStart = false;
                }
                else if (isHelDialog)
                {
                    helicopterTextControl.DisableTextBox();
                    mysteryWithHelTextControl.DisableTextBox();
                    mysAnim.SetBool("Talk", false);
                    isDialogStart = false;
                    // With textsHel holding no more than 20 lines, this sends the next Update into
                    // the radio-dialogue ending.
                    textPoint = 20;
                }


            }
            else if (!isGoToRadio)
            {
                if (isStartDialog)
                {
                    heroTextControl.DisableTextBox();
                    mysteryTextControl.DisableTextBox();
                    isStartDialog = false;
                    isGoToRadio = true;
                    animHeroHelm.SetBool("Open", true);
                    animHeroHelm.SetBool("Idle", false);
                    mysAnim.SetBool("Idle", false);
                    animHeroHelm.SetBool("Talk", false);
                    mysAnim.SetBool("Talk", false);
                    isDialogStart = false;
                    // Restarting tmr lets the radio walk's 0.7 s and 1.6 s blackout timings count
                    // from the skip; return keeps the rest of this frame from running on the
                    // changed flags.
                    tmr = Time.time;
                    return;
                }
                if (!isStartDialog)
                {
                    // Places everyone at the first dialogue's positions; clearing
                    // lerpCamStartPoint makes the next camera move start from the new camera
                    // position.
                    lerpMysteryStartPoint = mysteryPoints[0].position;
                    lerpHeroStartPoint = heroPoints[1].position;
                    lerpCamStartPoint = new Vector3();
                    lerpTimeHero = 0;
                    lerpTimeMystery = 0;
                    lerpTimeCam = 0;
                    hero.position = heroPoints[1].position;
                    mystery.position = mysteryPoints[0].position;
                    camPos.position = camPoints[0].position;
                    cam.orthographicSize = 0.5f;
                    animHeroHelm.SetBool("Idle", true);
                    mysAnim.SetBool("Idle", true);
                    isStartDialog = true;
                }
            }

        }



        if (finalScript)
        {
            // After 0.8 s this lifts the blackout and hands control back to gameplay objects;
            // after 1.6 s the cutscene object removes itself.
            if (tmr + 1.6f < Time.time)
            {
                Destroy(this.gameObject);
            }
            else if (tmr + 0.8f < Time.time)
            {
                blackout.SetBool("Black", false);
                
                camPos.gameObject.SetActive(false);
                gamePause.SetActive(true);
                gamePersons.SetActive(true);
                // This branch runs every frame between 0.8 s and 1.6 s. After Destroy takes
                // effect, Unity's null comparison on the hero becomes true, so it is destroyed
                // only once.
                if (hero != null)
                {
                    Destroy(hero.gameObject);
                }
            }
        }
        else if (isCallHelicopter)
        {
            if (isScreamInBlack)
            {
                if (lastDialog)
                {
                    // Timeline after the scream at time T (tmr = T + 1): the blackout lifts from
                    // T+1, and the last line starts at T+1.6.
                    if (tmr + 0.6f <= Time.time)
                    {
                        if (textPoint < 1)
                        {
                            newReplic(mysDamageAnim, mysteryDamageTextControl, textDamageMys);
                            // Refreshed every frame while the line is shown, so the final blackout
                            // comes 0.5 s after the line closes.
                            tmr1 = Time.time + 0.5f;

                        }
                        else
                        {
                            hero.localScale = new Vector3(1, 1, 1);
                            // Starts from heroPoints[1], set just below; at 0.3 per second the
                            // walk would need about 3.3 s, but the blackout starts sooner.
                            translateHero(heroPoints[3].position, 0.3f);
                            animHeroHelm.SetBool("Idle", false);
                            if (tmr1 < Time.time)
                            {
                                blackout.SetBool("Black", true);
                                finalScript = true;
                                tmr = Time.time;
                            }
                        }
                    }
                    else if (tmr <= Time.time)
                    {
                        blackout.SetBool("Black", false);
                        camPos.position = camPoints[4].position;
                        lerpHeroStartPoint = heroPoints[1].position;
                        // lerpTimeHero is reset here because the zombieAss slide reused it.
                        lerpTimeHero = 0;
                    }
                }
                else if (tmr < Time.time)
                {
                    // Fires 0.6 s after the fart blackout. Flipping localScale x to -1 mirrors the
                    // hero's sprite; textPoint 0 makes the single damaged-character line play
                    // next.
                    audioSource.PlayOneShot(scream, 0.2f);
                    hero.position = heroPoints[1].position;
                    mysteryDamaged.SetActive(true);
                    tmr = Time.time + 1;
                    lastDialog = true;
                    hero.localScale = new Vector3(-1, 1, 1);
                    textPoint = 0;
                    animHeroHelm.SetBool("Idle", true);
                }


            }
            else if (isHelDialog)
            {
                if (textPoint >= textsHel.Length)
                {
                    // Ending of the radio dialogue: a slow zoom-out at 0.025 per second, zombieAss
                    // lerping at 0.5 per second from its Start position, and a camera pan.
                    if (cam.orthographicSize < 0.25f)
                    {
                        cam.orthographicSize = cam.orthographicSize + 0.025f * Time.deltaTime;
                    }
                    lerpTimeHero += 0.5f * Time.deltaTime;
                    translateToPoint(zombieAss, lerpAssStartPoint, zombieAssPoint.position, lerpTimeHero);
                    translateCam(camPoints[3].position, 0.5f);
                    tmr += Time.deltaTime;
                    // tmr has counted up from 0 since the dialogue began and only grows here, so
                    // the blackout comes 1.2 s after the last radio line. Setting isScreamInBlack
                    // moves later frames to another branch, so the sound plays once.
                    if (tmr > 1.2f)
                    {
                        blackout.SetBool("Black", true);
                        audioSource.PlayOneShot(assFartSound);
                        isScreamInBlack = true;
                        tmr = Time.time + 0.6f;
                    }

                    return;
                }

                else if (textPoint % 2 == 0)
                {
                    newReplic(mysAnim, mysteryWithHelTextControl, textsHel[textPoint]);
                }
                else
                {
                    newReplic(helicRadio, helicopterTextControl, textsHel[textPoint]);
                }

            }
            else if (tmr + 0.6f < Time.time)
            {

                // Starts 0.6 s after arriving at the radio. The first line begins at once, and
                // later frames keep polling it through the isHelDialog branch. tmr becomes 0 so it
                // can count seconds in the ending.
                isHelDialog = true;
                textPoint = 0;
                newReplic(mysAnim, mysteryWithHelTextControl, textsHel[textPoint]);
                tmr = 0;


            }
        }
        else if (isGoToRadio)
        {
            // Each frame both characters lerp toward the radio spots; the screen goes black at 0.7
            // s and the scene is rebuilt at the radio at 1.6 s.
            mystery.localScale = new Vector3(1, 1, 1);
            translateHero(heroPoints[2].position);
            translateMystery(mysteryPoints[1].position);
            if (tmr + 1.6f < Time.time)
            {
                mysAnim.SetBool("Idle", true);
                isCallHelicopter = true;
                blackout.SetBool("Black", false);
                mystery.position = mysteryPoints[2].position;
                camPos.position = camPoints[2].position;
                cam.orthographicSize = 0.2f;
                tmr = Time.time;
                // Cleared so the zombieAss slide, which borrows lerpTimeHero, starts from 0.
                lerpTimeHero = 0;
            }
            else if (tmr + 0.7f < Time.time)
            {
                blackout.SetBool("Black", true);
            }

        }
        else if (isStartDialog)
        {
            if (textPoint >= texts.Length)
            {
                // All lines spoken; tmr starts the radio walk's timing.
                isGoToRadio = true;
                isStartDialog = false;
                tmr = Time.time;

                return;
            }

            if (textPoint == 7)
            {
                // On the normal path tmr has not been set since the approach, so this test relies
                // on tmr being 0 at this point.
                if (!isCamOnPlayerFace && tmr != 0)
                {
                    newReplic(animHeroHelm, heroTextControl, texts[textPoint]);
                }
                else if (isCamOnPlayerFace && tmr < Time.time)
                {


                    animHeroHelm.SetBool("Open", true);
                    // While this runs, the block below also zooms, so the size grows at 0.28 per
                    // second.
                    if (tmr + 0.5f < Time.time && cam.orthographicSize < 0.5f)
                    {
                        cam.orthographicSize = cam.orthographicSize + 0.14f * Time.deltaTime;
                    }
                    if (tmr + 1 < Time.time)
                    {
                        newReplic(animHeroHelm, heroTextControl, texts[textPoint]);
                    }

                }
                else if (!isCamOnPlayerFace)
                {
                    camPos.position = camPoints[1].position;
                    cam.orthographicSize = 0.15f;
                    isCamOnPlayerFace = true;
                    tmr = Time.time + 0.5f;
                }
            }

            if (isCamOnPlayerFace)
            {
                // The flag stays set until the move to camPoints[1] reports arrival and the size
                // reaches 0.5.
                isCamOnPlayerFace = !translateCam(camPoints[1].position, 0.08f) || cam.orthographicSize < 0.50f;
                if (cam.orthographicSize < 0.55f)
                {
                    cam.orthographicSize = cam.orthographicSize + 0.14f * Time.deltaTime;
                }
            }

            if (textPoint % 2 == 0)
            {
                newReplic(mysAnim, mysteryTextControl, texts[textPoint]);
            }
            else if (textPoint != 7)
            {
                newReplic(animHeroHelm, heroTextControl, texts[textPoint]);
            }

        }
        else if (!isStartDialog)
        {

            if (isHeroEndStairs)
            {
                // These are set again every frame once the stairs are done. That keeps the camera
                // and mystery moves polled; a move that has already arrived reports arrival again
                // at once.
                isCamGoToRoof = true;
                isMysteryMeetingHero = true;
                isHeroOnRoof = translateHero(heroPoints[1].position);
            }
            else if (!isHeroEndStairs)
            {
                // Keeps the pause UI hidden while the hero climbs.
                gamePause.SetActive(false);
                isHeroEndStairs = translateHero(heroPoints[0].position);
            }



            if (isCamGoToRoof)
            {
                isCamGoToRoof = !translateCam(camPoints[0].position, 1f);
                if (cam.orthographicSize < 0.6f)
                {
                    cam.orthographicSize = cam.orthographicSize + 0.1f * Time.deltaTime;
                }
            }

            // The first dialogue begins when the mystery character reaches the hero.
            if (isMysteryMeetingHero)
            {
                isMysteryMeetingHero = !translateMystery(mysteryPoints[0].position);
                if (!isMysteryMeetingHero)
                {
                    isStartDialog = true;
                    mysAnim.SetBool("Idle", true);
                }
            }
        }

    }

    /// <summary>
    /// Two-step line player. The first call starts the talk animation and shows the text. Later
    /// calls poll until the text box closes, then stop the animation, advance textPoint and return
    /// true. Because isDialogStart is shared, only one line runs at a time.
    /// </summary>
    bool newReplic(Animator anim, SceneTextControl textControl, TextAsset text)
    {
        if (!isDialogStart)
        {
            anim.SetBool("Talk", true);
            textControl.ReloadScript(text);
            textControl.EnableTextBox();
            isDialogStart = true;

        }
        else if (!textControl.isActiveTextBox)
        {
            anim.SetBool("Talk", false);
            isDialogStart = false;
            textPoint++;
            return true;

        }

        return false;
    }

    /// <summary>
    /// Vector3.Lerp clamps the time to 0..1, so arrival is reported once the lerp time reaches 1.
    /// At speed 0.7 and 60 fps that is about 0.0117 per frame, or about 1.43 s.
    /// </summary>
    bool translateToPoint(Transform transObj, Vector3 startPoint, Vector3 point, float lerpTime)
    {


        transObj.position = Vector3.Lerp(startPoint, point, lerpTime);

        if (transObj.position == point)
        {
            startPoint = new Vector3();
            return true;

        }

        return false;
    }

    /// <summary>
    /// Scaling by frame time makes speed a fraction of the path per second, whatever the distance.
    /// </summary>
    float getLerpTime(float speed)
    {
        return speed * Time.deltaTime;
    }

    /// <summary>
    /// The hero shows the walk state while moving and returns to Idle on arrival. Clearing the
    /// start point and lerp time lets the next call begin from wherever the hero stands.
    /// </summary>
    bool translateHero(Vector3 point, float speed)
    {
        animHeroHelm.SetBool("Idle", false);
        if (lerpHeroStartPoint == new Vector3())
        {
            lerpHeroStartPoint = hero.position;
        }

        lerpTimeHero += getLerpTime(speed);

        bool res = translateToPoint(hero, lerpHeroStartPoint, point, lerpTimeHero);
        if (res)
        {
            animHeroHelm.SetBool("Idle", true);
            lerpTimeHero = 0;
            lerpHeroStartPoint = new Vector3();
        }

        return res;
    }

    /// <summary>
    /// Default hero walk speed: the full path in about 1.43 s.
    /// </summary>
    bool translateHero(Vector3 point)
    {
        return translateHero(point, 0.7f);
    }

    /// <summary>
    /// Same lerp scheme as the hero, with a fixed speed and no animator changes.
    /// </summary>
    bool translateMystery(Vector3 point)
    {
        if (lerpMysteryStartPoint == new Vector3())
        {
            lerpMysteryStartPoint = mystery.position;
        }

        lerpTimeMystery += getLerpTime(0.7f);

        bool res = translateToPoint(mystery, lerpMysteryStartPoint, point, lerpTimeMystery);

        if (res)
        {
            lerpTimeMystery = 0;
            lerpMysteryStartPoint = new Vector3();
        }

        return res;
    }

    /// <summary>
    /// Same lerp scheme for the camera, with the speed chosen by the caller.
    /// </summary>
    bool translateCam(Vector3 point, float speed)
    {
        if (lerpCamStartPoint == new Vector3())
        {
            lerpCamStartPoint = camPos.position;
        }

        lerpTimeCam += getLerpTime(speed);
        bool res = translateToPoint(camPos, lerpCamStartPoint, point, lerpTimeCam);
        if (res)
        {
            lerpTimeCam = 0;
            lerpCamStartPoint = new Vector3();
        }

        return res;
    }
}
