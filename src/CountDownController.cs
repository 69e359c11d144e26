/*
 * Drives the countdown overlay from three GameController events. OnSetCountDown shows the
 * whole-second count and the ready prompt and slides the panel in. OnStartCountDown reverses the
 * prompt tween and starts the particle effect. While counting, Update sets the slider to the
 * fractional part of the remaining seconds and refreshes the number when its whole part changes.
 * OnFinishedCountDown stops counting and the particles, empties the slider and shows the finished
 * label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CountDownController : MonoBehaviour {

    public GameObject go_countDown;
    public GameObject go_clickToStart;
    public GameObject go_finished;
    public UISlider uiSlider_progress;
    public UILabel uiLabel_coundDown;

    public TweenPosition tp_label;
    public TweenScale ts_clickToStart;
    public TweenScale ts_finished;
    public TweenTransform tt_countDown;

    public ParticleSystem ps_eff;

    private bool _isReadyCountDown;
    private bool _isCountingDown;
    /// <summary>
    /// These flags record whether the ready and finished labels were last played forward; the
    /// finished...Animation methods use them to decide whether to hide a label.
    /// </summary>
    private bool _openFinish;
    private bool _openReady;

    #region startup
    void Awake()
    {
        addListener();
    }

    void Start()
    {
        // Everything starts hidden, and the panel tween plays in reverse.
        enableReadyLabel(false);
        enableFinishedLabel(false);
        playCountDownAnimation(false);
    }
    #endregion

    #region eventListener
    void addListener()
    {
        GameController.OnSetCountDown += onSetCountDown;
        GameController.OnStartCountDown += onStartCountDown;
        GameController.OnFinishedCountDown += onFinishedCountDown;
    }

    void removeListener()
    {
        GameController.OnSetCountDown -= onSetCountDown;
        GameController.OnStartCountDown -= onStartCountDown;
        GameController.OnFinishedCountDown -= onFinishedCountDown;
    }

    void OnDestroy()
    {
        removeListener();
    }

    void onSetCountDown()
    {
        _isCountingDown = true;
        updateLabel(GameController.GetInstance().getTotalSeconds());
        playReady(true);
        playCountDownAnimation(true);
    }

    void onStartCountDown()
    {
        playReady(false);
        ps_eff.Play();
    }

    void onFinishedCountDown()
    {
        _isCountingDown = false;
        uiSlider_progress.value = 0f;
        ps_eff.Stop();
        playFinish(true);
    }
    #endregion

    public void playReady( bool b)
    {
        _openReady = b;
        if ( b)
        {
            enableReadyLabel(true);
            playReadyCountDownLabelAnimation(true);
        } else
        {
            // The ready label stays active here; finishedReadyLabelAnimation deactivates it once
            // _openReady is false.
            playReadyCountDownLabelAnimation(false);
        }
    }

    public void playFinish( bool b)
    {
        _openFinish = b;
        if ( b )
        {
            enableFinishedLabel(true);
            playFinishedLabelAnimation(true);   
        } else
        {
            playFinishedLabelAnimation(false);
        }
        
    }

    public void playCountDownAnimation( bool b)
    {
        // NGUI Play(true) runs the tween forward, and Play(false) runs it in reverse.
        tt_countDown.Play(b);
    }

    public void playReadyCountDownLabelAnimation( bool b )
    {
        ts_clickToStart.Play(b);
    }

    public void playFinishedLabelAnimation( bool b)
    {
        ts_finished.Play(b);
    }

    public void finishedReadyLabelAnimation()
    {
        if ( !_openReady)
        {
            enableReadyLabel(false);
        }
    }

    public void finishedFinishLabelAnimation()
    {
        // Called after the finished label's forward play: it waits 1 second, then plays the label
        // and the panel back. When called after that reverse play, the flag is false and the label
        // is deactivated.
        if ( _openFinish)
        {
            StartCoroutine("tweenOutCountDown");
        } else
        {
            enableFinishedLabel(false);
        }
    }

    IEnumerator tweenOutCountDown()
    {
        yield return new WaitForSeconds(1f);

        playFinish(false);
        playCountDownAnimation(false);
    }

    public void startCountDown()
    {
        playReadyCountDownLabelAnimation(false);
    }

    public void updateLabel( float sec)
    {
        tp_label.ResetToBeginning();
        tp_label.PlayForward();
        // The cast truncates, so 7.9 shows "7".
        uiLabel_coundDown.text = ((int)sec).ToString();
    }
	
    public void enableReadyLabel(bool b)
    {
        go_clickToStart.SetActive(b);
    }

    public void enableFinishedLabel(bool b)
    {
        go_finished.SetActive(b);
    }

    void Update()
    {
        if ( !_isCountingDown)
        {
            return;
        }

        // Example: with 7.4 seconds left, the slider is 0.4 and the label "7". At 6.9, the parsed
        // label no longer matches 6, so the number updates and its tween replays.
        uiSlider_progress.value = GameController.GetInstance().getTotalSeconds() % 1;
        if ( int.Parse(uiLabel_coundDown.text) != (int)GameController.GetInstance().getTotalSeconds())
        {
            updateLabel(GameController.GetInstance().getTotalSeconds());
        }
    }
}
