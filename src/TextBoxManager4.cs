/// <summary>
/// Another codec text box for scenes with more than one talk; the same box as TextBoxManager.
/// </summary>
public class TextBoxManager4 : CodecTextBox<TextBoxManager4>
{
}
