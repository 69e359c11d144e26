using System.Collections.Generic;

/// <summary>
/// A pop-up with a message and two buttons.
/// </summary>
public class TwoBtnDialog
{
    public string id;
    public string message;
    public List<ButtonAction> buttons;

    public TwoBtnDialog(string _id, string _message, List<ButtonAction> _buttons)
    {
        id = _id;
        message = _message;
        buttons = _buttons;
    }
}
