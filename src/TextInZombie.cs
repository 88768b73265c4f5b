using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Quest's text box. It shows textLines[currentLine..endAtLine], one line per Fire, and holds
/// the hero while open. It also owns the take question and the can't-take notice that ZombieMessage
/// opens.
/// </summary>
public class TextInZombie : MyTextClass
{
    public GameObject textBox;
    public Text textUI;

    public string[] textLines;
    public int currentLine;
    public int endAtLine;

    public HeroBehaviorZombieQuest player;
    public bool isActiveTextBox;

    public GameObject questionBox;
    public Text questionAboutTakeText;
    public GameObject cantTakeBox;
    public Text cantTakeText;

    // The message last touched, which the take question is about.
    public bool isThatNewMessage;
    public ChangeMessage newMess;

    private zombieInventory inventory;

    void Start()
    {
        player = FindObjectOfType<HeroBehaviorZombieQuest>();
        inventory = FindObjectOfType<zombieInventory>();
        if (theText != null)
        {
            ReloadScript(theText);
        }
        if (isActiveTextBox)
        {
            EnableTextBox();
        }
        else
        {
            textBox.SetActive(false);
        }
    }

    void Update()
    {
        if (ZombieMain2Pause.isPause)
        {
            return;
        }
        if (isActiveTextBox)
        {
            if (Input.GetButtonDown("Fire"))
            {
                currentLine += 1;
                if (currentLine > endAtLine)
                {
                    DisableTextBox();
                    return;
                }
            }
            textUI.text = textLines[currentLine];
        }
        else if (cantTakeBox.activeSelf && Input.GetButtonDown("Fire"))
        {
            cantTakeBox.SetActive(false);
            player.canMove = true;
        }
    }

    public void EnableTextBox()
    {
        textBox.SetActive(true);
        isActiveTextBox = true;
        textUI.text = textLines[currentLine];
        player.canMove = false;
    }

    public void DisableTextBox()
    {
        textBox.SetActive(false);
        isActiveTextBox = false;
        player.canMove = true;
    }

    public void ReloadScript(TextAsset theText) // перезагрузка диалога
    {
        if (theText != null)
        {
            textLines = theText.text.Split('\n');
        }
    }

    // "Yes" in the take question: the object goes into the inventory and leaves the scene, and its
    // ChangeMessage brings on the next message.
    public void takeObject()
    {
        if (isThatNewMessage)
        {
            inventory.objectsInHashInventory.Add(newMess.gameObject.name);
            Destroy(newMess.gameObject);
            isThatNewMessage = false;
        }
        questionBox.SetActive(false);
        player.canMove = true;
    }

    // "No" in the take question.
    public void cancelTake()
    {
        questionBox.SetActive(false);
        player.canMove = true;
    }
}
