using UnityEngine;

/// <summary>
/// The codec talk on meeting the mantis (MGF_LADDER): it starts when EventTrigger.MantisTalk first
/// becomes true, holds the hero through EventTrigger.isTalk, and sets TalkCodecOver at its end.
/// </summary>
public class anim_mgf_6 : MonoBehaviour
{
    public TextBoxManager manager;
    public GameObject codec;
    public static bool TalkCodecOver;
    private bool talking;

    void Start()
    {
        TalkCodecOver = false;
        codec.SetActive(false);
    }

    void Update()
    {
        if (!talking && !TalkCodecOver && EventTrigger.MantisTalk)
        {
            talking = true;
            EventTrigger.isTalk = true;
            codec.SetActive(true);
            manager.currentLine = 0;
            manager.EnableTextBox();
        }
        // Past the last line the talk closes; MantisTalk is cleared so the mantis can call it again.
        if (talking && manager.currentLine > manager.endAtLine)
        {
            manager.DisableTextBox();
            codec.SetActive(false);
            EventTrigger.isTalk = false;
            EventTrigger.MantisTalk = false;
            talking = false;
            TalkCodecOver = true;
        }
    }
}
