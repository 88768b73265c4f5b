using UnityEngine;

/// <summary>
/// The mantis's own talk: it starts when MantisTalk comes again after the codec talk (MantisBeh's
/// time is over), holds the hero through EventTrigger.isTalk, and sets TalkOver at its end.
/// </summary>
public class anim_talking_mantis : MonoBehaviour
{
    public TextBoxManager manager;
    public static bool TalkOver;
    private bool talking;

    void Start()
    {
        TalkOver = false;
    }

    void Update()
    {
        if (!talking && !TalkOver && anim_mgf_6.TalkCodecOver && EventTrigger.MantisTalk)
        {
            talking = true;
            EventTrigger.isTalk = true;
            manager.currentLine = 0;
            manager.EnableTextBox();
        }
        if (talking && manager.currentLine > manager.endAtLine)
        {
            manager.DisableTextBox();
            EventTrigger.isTalk = false;
            talking = false;
            TalkOver = true;
        }
    }
}
