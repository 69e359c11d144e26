using System;

/// <summary>
/// One pop-up button: its id, its label and what a click runs (null only closes the pop-up).
/// </summary>
public class ButtonAction
{
    public string id;
    public string label;
    public Action action;
}
