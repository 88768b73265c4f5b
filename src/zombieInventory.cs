/*
 * Toggles an inventory panel with the "Inventory" button. The toggle is refused while a video is
 * flagged, the dialog text box is open or the game is paused. "Pause" or "Skip" close the panel
 * again. While it is open the player cannot move and the pause menu is disabled. Pausing is
 * re-enabled only 0.1 s after closing, so the Pause press that closed the panel cannot also open
 * the pause menu. Held items are names in objectsInHashInventory, and inventoryMap links each name
 * to its panel icon.
 */
using System.Collections.Generic;
using UnityEngine;

public class zombieInventory : MonoBehaviour {

    public GameObject broomInv;
    public GameObject scoopInv;
    public GameObject bloodInv;
    public GameObject knifeInv;
    public GameObject hammerInv;
    public GameObject noteInv;
    public GameObject drawingInv;
    public GameObject inventoryBox;

    public bool isThatVideo;
    public bool newPlayer;
    public bool isCantOpenInventory;
    public TextInZombie theTextBox;
    public HeroBehaviorZombieQuest player;
    public bool isInventoryActive;

    public string[] objectsInInventory;
    public string[] allObjectsInGame;
    public HashSet<string> objectsInHashInventory;
    Dictionary<string, GameObject> inventoryMap;

    public int countOfObj; //if we want to have counts of one object maybe in the future(like food and bullets so on...)

    public ZombieMain2Pause pause;
    private float tmr;

	// Use this for initialization
	void Start ()
    {
        theTextBox = FindObjectOfType<TextInZombie>();
        player = FindObjectOfType<HeroBehaviorZombieQuest>();

        objectsInHashInventory = new HashSet<string>();
        objectsInInventory = new string[10];
        // Ten slots, of which eight are filled. Slots 8 and 9 stay null, and Contains(null) is
        // false for this set, so they are skipped.
        allObjectsInGame = new string[10];

        allObjectsInGame[0] = "scoop";
        allObjectsInGame[1] = "broom";
        allObjectsInGame[2] = "blood";
        allObjectsInGame[3] = "knife";
        allObjectsInGame[4] = "hammer";
        allObjectsInGame[5] = "pieceOfWallOnTheFloor";
        allObjectsInGame[6] = "note";
        allObjectsInGame[7] = "drawing";

        inventoryMap = new Dictionary<string, GameObject>();
        inventoryMap.Add("broom", broomInv);
        inventoryMap.Add("scoop", scoopInv);
        inventoryMap.Add("blood", bloodInv);
        inventoryMap.Add("knife", knifeInv);
        inventoryMap.Add("hammer", hammerInv);
        inventoryMap.Add("note", noteInv);
        inventoryMap.Add("drawing", drawingInv);
    }

    void Update ()
    {
        // A zero tmr means no re-enable is pending, so the Time.time check only runs after a
        // close.
        if (tmr != 0 && tmr < Time.time)
        {
            tmr = 0;
            pause.isPauseEnable = true;
        }

        // newPlayer is set from outside. The lookup then happens again on the next frame, so
        // inventoryActive freezes the current hero object.
        if (newPlayer)
        {
            player = FindObjectOfType<HeroBehaviorZombieQuest>();
            newPlayer = false;
        }

        if (Input.GetButtonDown("Inventory") && !isThatVideo && !theTextBox.isActiveTextBox && !ZombieMain2Pause.isPause)
        {
            isInventoryActive = !isInventoryActive;

            inventoryActive(isInventoryActive);

            if (isInventoryActive)
            {
                for (int i = 0; i < allObjectsInGame.Length; i++)
                {
                    if (objectsInHashInventory.Contains(allObjectsInGame[i]))
                    {
                        inventoryMap[allObjectsInGame[i]].SetActive(true);

                        // A name is blanked once its icon is shown, so each icon is switched on
                        // only once. The icon then stays active and appears and disappears with
                        // inventoryBox.
                        allObjectsInGame[i] = string.Empty;
                    }
                }
            }
        }

        if (isInventoryActive)
        {
            if (Input.GetButtonDown("Pause") || Input.GetButtonDown("Skip"))
            {
                isInventoryActive = !isInventoryActive;

                inventoryActive(isInventoryActive);
            }
        }
    }

    void inventoryActive(bool isActive)
    {
        inventoryBox.SetActive(isActive);
        player.canMove = !isActive;

        if (!isActive)
        {
            // Example: closing at 20.0 s sets tmr to 20.1, and the first Update after that turns
            // pausing back on.
            tmr = Time.time + 0.1f;
        }
        else
        {
            // Opening turns the pause menu off, and it stays off until the delayed re-enable after
            // closing.
            pause.isPauseEnable = !isActive;
        }
    }
}
