// Stand-in for NGUI's TweenTransform: moves, turns and scales the object from one Transform's placement to another's.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    private bool mHasStart;
    private Vector3 mPos;
    private Quaternion mRot;
    private Vector3 mScale;

    /// <summary>
    /// Without a from, the tween starts from where the object was when it first moved.
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;

        if (!mHasStart)
        {
            mHasStart = true;
            mPos = transform.position;
            mRot = transform.rotation;
            mScale = transform.localScale;
        }

        Vector3 pos = from != null ? from.position : mPos;
        Quaternion rot = from != null ? from.rotation : mRot;
        Vector3 scale = from != null ? from.localScale : mScale;

        transform.position = pos * (1f - factor) + to.position * factor;
        transform.rotation = Quaternion.Slerp(rot, to.rotation, factor);
        transform.localScale = scale * (1f - factor) + to.localScale * factor;
    }
}
