// Stand-in for NGUI's UIButtonColor: a button state that colours the widget on the same object.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Disabled,
    }

    private UIWidget mWidget;
    private Color mDefaultColor = Color.white;
    private bool mInit;

    protected virtual void Awake()
    {
        Init();
    }

    /// <summary>
    /// The widget's colour when the button is first seen is its Normal colour.
    /// </summary>
    private void Init()
    {
        if (mInit) return;
        mInit = true;
        mWidget = GetComponent<UIWidget>();
        if (mWidget != null) mDefaultColor = mWidget.color;
    }

    /// <summary>
    /// Disabled greys the widget at once; there is no fade to watch here.
    /// </summary>
    public virtual void SetState(State state, bool instant)
    {
        Init();
        if (mWidget != null) mWidget.color = state == State.Disabled ? Color.grey : mDefaultColor;
    }
}
