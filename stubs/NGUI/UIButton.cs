// Stand-in for NGUI's UIButton: runs its onClick delegates when clicked while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// Runs while the component is on and its collider, if any, takes clicks.
    /// </summary>
    protected virtual void OnClick()
    {
        if (enabled && (collider == null || collider.enabled)) EventDelegate.Execute(onClick);
    }
}
