/*
 * Shows and hides one UI panel by playing its position and color tweens forward or backward, and
 * switches the panel's root and extra objects around them. On Start it announces itself through
 * the static OnGameViewActive event, then hooks finishTweening to every tween's finish callback
 * and counts the tweens. When showing, the root is turned on before the tweens play, and each
 * finish turns the extra objects on. When hiding, finishes are counted, and only the last one
 * turns the extra objects and the root off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnvierseViewComponent : MonoBehaviour {

    public static Action<UnvierseViewComponent> OnGameViewActive;
    public UnvierseViewComponentType gameViewComponentType;
    public GameObject go_root;
    public TweenTransform[] tt_root;
    public TweenColor[] tc_root;
    public GameObject[] go_afterTweenEnable;

    private bool _isShowing;
    /// <summary>
    /// Number of tweens hooked in Start; a hide is complete when _currentTweening reaches this
    /// count.
    /// </summary>
    private int _totalTweening = 0;
    private int _currentTweening = 0;

    // Use this for initialization
    void Start () { 

        if (OnGameViewActive != null)
            OnGameViewActive(this);

        List<EventDelegate> eds = new List<EventDelegate>() { new EventDelegate(this, "finishTweening") };

        for (int i = 0; i < tt_root.Length; i++)
        {
            _totalTweening++;
            tt_root[i].onFinished.AddRange(eds);  
            tt_root[i].method = UITweener.Method.EaseInOut;
            tt_root[i].duration = 0.25f;           
        }

        for (int i = 0; i < tc_root.Length; i++)
        {
            _totalTweening++;
            tc_root[i].onFinished.AddRange(eds);
            tc_root[i].method = UITweener.Method.EaseInOut;
            tc_root[i].duration = 0.25f;
        }
    }

    public void active(bool b) {

        // A call with the current state does nothing, so a running tween's count is not reset.
        if (_isShowing == b)
            return;

        _isShowing = b;
        // Only this run's finishes are counted: with two position tweens and one color tween, the
        // view switches off on the third finish.
        _currentTweening = 0;
        showView(b);     
    }

    public void enableView(bool b) {
        go_root.SetActive(b);
    }

    public void showView(bool b) {

        if (b)
            enableView(true);


        for (int i = 0; i < tt_root.Length; i++)
            tt_root[i].Play(b);


        for (int i = 0; i < tc_root.Length; i++)
            tc_root[i].Play(b);
    }

    public void finishTweening() {       

        if (!_isShowing)
        {
            _currentTweening++;

            if (_currentTweening == _totalTweening)
            {
                enableExtraSetting(false);
                enableView(false);
            }
        }
        else
        {
            enableExtraSetting(true);
        }
    }

    public void enableExtraSetting(bool b) {
        for (int i = 0; i < go_afterTweenEnable.Length; i++)
            go_afterTweenEnable[i].SetActive(b);
    }

    public bool isShowing() {
        return _isShowing;
    }
}
