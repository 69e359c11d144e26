// Stand-in for NGUI's UIButtonColor: a button state that colours the target's widget.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    private State mState = State.Normal;
    private UIWidget mWidget;
    private Color mDefaultColor = Color.white;
    private bool mInit;

    public State state
    {
        get { return mState; }
        set { SetState(value, false); }
    }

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
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        mWidget = go.GetComponent<UIWidget>();
        if (mWidget != null) mDefaultColor = mWidget.color;
    }

    /// <summary>
    /// Colours are set at once; there is no fade to watch here.
    /// </summary>
    public virtual void SetState(State state, bool instant)
    {
        Init();
        mState = state;
        if (mWidget == null) return;

        if (state == State.Hover) mWidget.color = hover;
        else if (state == State.Pressed) mWidget.color = pressed;
        else if (state == State.Disabled) mWidget.color = disabledColor;
        else mWidget.color = mDefaultColor;
    }
}
