using UnityEngine;

/// <summary>
/// The colonel's talk in the secret room: Fire at the colonel (colone_secret_talk.talking) starts
/// it, and endTalk is set at its end.
/// </summary>
public class mgf_secret_colonel_talk_1 : MonoBehaviour
{
    public TextBoxManager manager;
    public static bool endTalk;
    private bool talking;

    void Start()
    {
        endTalk = false;
    }

    void Update()
    {
        if (!talking && !endTalk && colone_secret_talk.talking)
        {
            talking = true;
            manager.currentLine = 0;
            manager.EnableTextBox();
        }
        if (talking && manager.currentLine > manager.endAtLine)
        {
            manager.DisableTextBox();
            talking = false;
            endTalk = true;
        }
    }
}
