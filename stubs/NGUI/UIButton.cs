// Stand-in for NGUI's UIButton: runs its onClick delegates when clicked while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// Enabled means the component is on and its collider, if any, takes clicks.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = collider;
            return col == null || col.enabled;
        }
        set
        {
            Collider col = collider;
            if (col != null) col.enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    protected virtual void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
