/*
 * Starts dialogue and take prompts when the player enters this object's 2D trigger. With
 * requireButtonPress, entering only arms waitForPress and waitForPressAgain. Update then waits for
 * Space, and acts only while the inventory is closed, before loading theText lines startLine to
 * endLine into the shared text box. Later key presses open either the take question or the
 * cannot-take box, depending on whether needObj is in the inventory. Leaving the trigger clears
 * the flags and count, so the sequence can run again on the next entry. Start must run first
 * because it finds the player, text box and inventory in the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ZombieMessage : MonoBehaviour
{
    public TextAsset theText;
    public HeroBehaviorZombieQuest player;

    public GameObject questionBox;
    private bool startReading;
    public bool wasPlay;

    public int startLine;
    public int endLine;

    public TextInZombie theTextBox;

    public zombieInventory Inventory;
    public bool cantOpenInventory;

    public bool destroyAfterPlayed;

    public bool waitForPress;
    public bool waitForPressAgain;

    public bool requireButtonPress;

    public bool questionOfTake;

    public int count;

    public string nameObj;

    public string needObj;
    public bool cantTakeWithoutObj;

    public bool useSomeItem;
    public bool didYouUseThat;

    public string useItemText;
    public string cantUseItemText;
    public GameObject afterActiveObject;

    void Start()
    {
        nameObj = gameObject.name;
        player = FindObjectOfType<HeroBehaviorZombieQuest>();
        theTextBox = FindObjectOfType<TextInZombie>();
        Inventory = FindObjectOfType<zombieInventory>();

        // questionBox is copied from the text box, so any value set on this field beforehand is
        // replaced here.
        questionBox = theTextBox.questionBox;
        
    }
    
    void Update()
    {
        // didYouUseThat is set from outside; once it is true, the object is destroyed on the next
        // frame before any input is handled.
        if (didYouUseThat)
        {
            Destroy(gameObject);
            return;
        }
        if (waitForPress)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Space is ignored while the inventory is open, so the dialogue cannot open over
                // it.
                if (!Inventory.isInventoryActive)
                {
                    theTextBox.ReloadScript(theText);
                    theTextBox.currentLine = startLine;
                    // endLine 0 means play to the last line: a five-line asset gives endLine 4.
                    // The value is stored back, so later presses keep 4.
                    if (endLine == 0)
                    {
                        endLine = theTextBox.textLines.Length - 1;
                    }
                    theTextBox.endAtLine = endLine;
                    theTextBox.EnableTextBox();
                    // Clearing waitForPress is what lets the branch below react to later key
                    // presses, because that branch requires !waitForPress.
                    waitForPress = false;
                    if (destroyAfterPlayed)
                    {
                        Destroy(this.gameObject);
                    }
                }
            }
        }
        if (waitForPressAgain)
        {
            // wasPlay keeps a prompt from reopening on every key press, and only leaving the
            // trigger resets it.
            if (Input.anyKeyDown && !waitForPress && !wasPlay)
            {
                cantOpenInventory = true;
                // The question opens only once the dialogue box is no longer active.
                if (questionOfTake && !theTextBox.isActiveTextBox)
                {
                    wasPlay = true;
                    questionBox.SetActive(true);
                    player.canMove = false;

                    if (useSomeItem)
                    {
                        theTextBox.questionAboutTakeText.text = useItemText;
                        // This return skips the count and needObj checks for this frame.
                        return;
                    }
                    else
                    {
                        theTextBox.questionAboutTakeText.text =
                            "Do you want take " + gameObject.name + "?";
                    }
                }
                            
                // When the text box sits on endLine, count becomes endLine+1, for example 5 for
                // endLine 4. On a later press that reaches the else branch, the check at count ==
                // endLine+1 then passes.
                if (endLine == theTextBox.currentLine)
                {
                    count = theTextBox.currentLine + 1;
                }
                else if (cantTakeWithoutObj)
                {
                    // Once needObj is in the inventory's hash set, the object switches to the take
                    // question and stops checking for the item.
                    for (int i = 0; i < Inventory.objectsInInventory.Length; i++)
                    {
                        if (Inventory.objectsInHashInventory.Contains(needObj))
                        {
                            questionOfTake = true;
                            cantTakeWithoutObj = false;
                            return;
                        }
                    }
                    if (count == endLine+1)
                    {
                        // This closes the dialogue, shows the cannot-take box and freezes the
                        // player until other code lets them move again.
                        theTextBox.DisableTextBox();
                        wasPlay = true;
                        theTextBox.cantTakeBox.SetActive(true);
                        player.canMove = false;

                        if (useSomeItem)
                        {
                            theTextBox.cantTakeText.text = cantUseItemText;
                            return;
                        }
                        else
                        {
                            theTextBox.cantTakeText.text =
                                "I can't take " + gameObject.name + " with bare hands.";
                        }
                                
                    }
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            theTextBox.isThatNewMessage = true;
            // GetComponent gives null when this object has no ChangeMessage, and that null is
            // stored as it is.
            theTextBox.newMess = gameObject.GetComponent<ChangeMessage>();
            if (requireButtonPress)
            {
                    waitForPress = true;
                    waitForPressAgain = true;
                
                // Because of this return, the destroyAfterPlayed check below is skipped in button
                // mode, and Update destroys the object after Space instead.
                return;
            }
            // Without a button press, the dialogue starts at once. Unlike the Space path, endLine
            // is passed as it is, so 0 is not expanded here.
            theTextBox.ReloadScript(theText);
            theTextBox.currentLine = startLine;
            theTextBox.endAtLine = endLine;
            theTextBox.EnableTextBox();
 
        }
        if (destroyAfterPlayed && other.tag == "Player")
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            waitForPress = false;
            waitForPressAgain = false;
            count = 0;
            wasPlay = false;
        }
    }

    public void destroyObj()
    {
        Destroy(gameObject);
    }
}
