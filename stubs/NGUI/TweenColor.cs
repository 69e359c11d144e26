// Stand-in for NGUI's TweenColor: changes the colour of the widget on the same object from -> to.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    private UIWidget mWidget;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (mWidget == null) mWidget = GetComponent<UIWidget>();
        if (mWidget != null) mWidget.color = Color.Lerp(from, to, factor);
    }
}
