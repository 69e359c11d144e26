// Stand-in for NGUI's TweenAlpha: fades the widget (or else the panel) on the same object from -> to.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIWidget mWidget;
    private UIPanel mPanel;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (mWidget == null && mPanel == null)
        {
            mWidget = GetComponent<UIWidget>();
            mPanel = GetComponent<UIPanel>();
        }
        float value = from * (1f - factor) + to * factor;
        if (mWidget != null) mWidget.alpha = value;
        else if (mPanel != null) mPanel.alpha = value;
    }
}
