/// <summary>
/// A second codec text box for scenes with more than one talk; the same box as TextBoxManager.
/// </summary>
public class TextBoxManager2 : CodecTextBox<TextBoxManager2>
{
}
