// Stand-in for NGUI's TweenColor: changes the colour of the widget on the same object from -> to.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    private UIWidget mWidget;

    public Color value
    {
        get { Find(); return mWidget != null ? mWidget.color : Color.white; }
        set { Find(); if (mWidget != null) mWidget.color = value; }
    }

    private void Find()
    {
        if (mWidget == null) mWidget = GetComponent<UIWidget>();
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }
}
