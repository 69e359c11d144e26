/*
 * Builds DOTween sequences that copy UITweener settings from template objects onto live UI sprites
 * and textures and play them: icons appearing, disappearing or looping as prompts, a
 * character-into-ball start, a light flash and a reward reveal. Icon effects clone their template
 * under trans_parent_runningTweens and destroy the clone and the copied tweeners afterwards.
 * Prompt icons fill caller-owned lists that REMOVEPromptIcons later consumes.
 */
using UnityEngine ;
using System.Collections.Generic ;

using Elixis;

using DG;
using DG.Tweening;

public class BallAnimations : MonoBehaviour 
{
    /// <summary>
    /// Its child tweeners are copied onto each icon; the interval is the gap in seconds between
    /// icons in DOGenerateIcons.
    /// </summary>
    [System.Serializable]
    public class TWN_GENERATE_ICON
    {
        public Transform target ;
        public float f_intervalBetweenEachIcon ;
    }
    [System.Serializable]
    public class TWN_UNGENERATE_ICON
    {
        public Transform target ;
    }
    [System.Serializable]
    public class TWN_PROMPT_ICON
    {
        public Transform target ;
    }
    [System.Serializable]
    public class TWN_START
    {
        public Transform twn_start_fadeInChar ;
        public Transform twn_start_fadeInBall ;
        public Transform twn_start_MoveCharInBall ;
        public ParticleSystem ps_start_MoveCharInBall ;
        public Transform twn_start_BallBounce ;
        public Transform twn_start_MoveBallToLog ;

        public float f_fadeInDelay = 0.3f ;
        public float f_delayBeforeBounce = 0.4f ;
        public float f_bounceDelay = 0.3f ;
    }
    [System.Serializable]
    public class TWN_LIGHT
    {
        public Transform trans_light ;
        public ParticleSystem ps_light ;
    }
    [System.Serializable]
    public class TWN_REWARD
    {
        public Transform trans_target ;
        public TweenTransformVariant twn ;
    }

    public Transform trans_parent_runningTweens ;

    public TWN_GENERATE_ICON twn_generate_icon ;
    public TWN_UNGENERATE_ICON twn_ungenerate_icon ;
    public TWN_PROMPT_ICON twn_prompt_icon ;
    public TWN_START twn_start ;
    public TWN_LIGHT twn_light ;
    public TWN_REWARD twn_reward ;

    /// <summary>
    /// The clone is made now, but tweeners are copied onto the sprite only when the first callback
    /// runs; the sequence then waits the template's duration, destroys the copies and the clone,
    /// and adds 0.1 s.
    /// </summary>
    public DG.Tweening.Sequence DOGenerateIcon(UISprite _spr, Transform _trans)
    {
        GameObject _go = Instantiate(twn_generate_icon.target.gameObject) as GameObject ;
        Utils.SetParentAndResetLocalTransform(trans_parent_runningTweens, _go.transform) ;
        _go.transform.position = _trans.transform.position ;

        // Tweeners are gathered before the clone is hidden, and the true argument also includes
        // children that are already inactive.
        List<UITweener> _twns = new List<UITweener>(_go.GetComponentsInChildren<UITweener>(true)) ;
        _go.SetActive(false) ;

        // Shared by both callbacks, so the cleanup destroys exactly the copies the first callback
        // made.
        List<UITweener> _copiedTwns = new List<UITweener>() ;

        Sequence _sequence = DOTween.Sequence() ;
        _sequence.AppendCallback(delegate() 
        {
            _copiedTwns.AddRange(TweenData.CopyAllTweens(_twns.ToArray(), _spr.gameObject)) ;
            DOTweenUtil.DOPlayAllTweens(_copiedTwns) ;
        }) ;
        _sequence.AppendInterval(DOTweenUtil.GetTweensDuration(_twns)) ;
        _sequence.AppendCallback(delegate() 
        {
            for(int i = 0 ; i < _copiedTwns.Count ; ++i)
            {
                Destroy(_copiedTwns[i]) ;
            }
            _copiedTwns.Clear() ;
            Destroy(_go) ;
        }) ;
        _sequence.AppendInterval(0.1f) ;

        return _sequence ;
    }

    /// <summary>
    /// Hides every icon at time zero, then reveals them in order; for three icons, icon 0 starts,
    /// the interval passes, icon 1 starts, the interval passes, and icon 2's whole sequence is
    /// appended, so the result ends with the last effect.
    /// </summary>
    public DG.Tweening.Sequence DOGenerateIcons(List<UISprite> _sprs, List<Transform> _trans)
    {
        Sequence _sequence = DOTween.Sequence() ;

        for(int i = 0 ; i < _sprs.Count ; ++i)
        {
            UISprite _spr = _sprs[i] ;
            Transform _tran = _trans[i] ;

            _sequence.PrependCallback(delegate() 
            {
                _spr.gameObject.SetActive(false) ;
            }) ;

            // Earlier icons are built inside a callback and run as separate sequences; only the
            // last icon's effect is built now and nested.
            if(i != _sprs.Count - 1)
            {
                _sequence.AppendCallback(delegate() 
                {
                    DOGenerateIcon(_spr, _tran) ;
                }) ;
                _sequence.AppendInterval(twn_generate_icon.f_intervalBetweenEachIcon) ;
            }
            else
            {
                _sequence.Append(DOGenerateIcon(_spr, _tran)) ;
            }
        }

        // Checked after the loop, which does nothing for an empty list; the empty sequence is
        // dropped and callers receive null.
        if(_sprs.Count == 0)
        {
            Debug.LogError("Empty Sequence should be be used") ;
            return null ;
        }

        return _sequence ;
    }


    /// <summary>
    /// Same clone, copy, play and destroy steps as DOGenerateIcon, but the cleanup also hides the
    /// sprite so the icon stays gone once the disappear tweens end.
    /// </summary>
    public DG.Tweening.Sequence DOUngenerateIcon(UISprite _spr, Transform _trans)
    {
        Sequence _sequence = DOTween.Sequence() ;

        GameObject _go = Instantiate(twn_ungenerate_icon.target.gameObject) as GameObject ;
        Utils.SetParentAndResetLocalTransform(trans_parent_runningTweens, _go.transform) ;
        _go.transform.position = _trans.transform.position ;

        List<UITweener> _twns = new List<UITweener>(_go.GetComponentsInChildren<UITweener>(true)) ;
        _go.SetActive(false) ;

        List<UITweener> _copiedTwns = new List<UITweener>() ;

        _sequence.AppendCallback(delegate() 
        {
            _copiedTwns.AddRange(TweenData.CopyAllTweens(_twns.ToArray(), _spr.gameObject)) ;
            DOTweenUtil.DOPlayAllTweens(_copiedTwns) ;
        }) ;
        _sequence.AppendInterval(DOTweenUtil.GetTweensDuration(_twns)) ;
        _sequence.AppendCallback(delegate() 
        {
            for(int i = 0 ; i < _copiedTwns.Count ; ++i)
            {
                Destroy(_copiedTwns[i]) ;
            }

            Destroy(_go) ;

            _spr.gameObject.SetActive(false) ;
        }) ;
        _sequence.AppendInterval(0.1f) ;

        return _sequence ;
    }

    /// <summary>
    /// All icons disappear together: the first effect is appended and each later one joined at its
    /// start, so the sequence lasts as long as the longest effect.
    /// </summary>
    public DG.Tweening.Sequence DOUngenerateIcons(List<UISprite> _sprs, List<Transform> _trans)
    {
        Sequence _sequence = DOTween.Sequence() ;

        for(int i = 0 ; i < _sprs.Count ; ++i)
        {
            UISprite _spr = _sprs[i] ;
            Transform _tran = _trans[i] ;

            if(i == 0) _sequence.Append(DOUngenerateIcon(_spr, _tran)) ;
            else _sequence.Join(DOUngenerateIcon(_spr, _tran)) ;
        }

        if(_sprs.Count == 0)
        {
            Debug.LogError("Empty Sequence should be be used") ;
            return null ;
        }

        return _sequence ;
    }

    /// <summary>
    /// Plays right away with no sequence: each icon gets a hidden prompt clone and copies of its
    /// tweeners, recorded in the caller's lists, then every tweener in _allTwns is set to loop and
    /// enabled.
    /// </summary>
    public void ADDPromptIcons(List<UISprite> _sprs, List<Transform> _trans, ref List<UITweener> _allTwns, ref List<GameObject> _objs)
    {
        for(int i = 0 ; i < _sprs.Count ; ++i)
        {
            GameObject _go = Instantiate(twn_prompt_icon.target.gameObject) as GameObject ;
            Utils.SetParentAndResetLocalTransform(trans_parent_runningTweens, _go.transform) ;
            _go.transform.position = _trans[i].transform.position ;

            List<UITweener> _twns = new List<UITweener>(_go.GetComponentsInChildren<UITweener>(true)) ;
            _go.SetActive(false) ;

            // Clones and tweeners are added in the same order, and REMOVEPromptIcons relies on
            // this to pair each tweener with its clone.
            _objs.Add(_go) ;

            List<UITweener> _copiedTwns = TweenData.CopyAllTweens(_twns.ToArray(), _sprs[i].gameObject) ;
            _allTwns.AddRange(_copiedTwns) ;
        }

        // Runs over the whole list, so tweeners left from an earlier call are also set to loop
        // again.
        for(int i = 0 ; i < _allTwns.Count ; ++i)
        {
            _allTwns[i].style = UITweener.Style.Loop ;
            _allTwns[i].enabled = true ;
        }
    } 

    /// <summary>
    /// Looping stops after the current cycle, and each tween and its object are destroyed when they
    /// finish. Each object holds the same number of tweens, so tween i goes with object
    /// i / (tweens per object).
    /// </summary>
    public void REMOVEPromptIcons(ref List<UITweener> _twns, ref List<GameObject> _objs)
    {
        for(int i = 0 ; i < _twns.Count ; ++i)
        {
            _twns[i].style = UITweener.Style.Once ;
            // Copied to locals because the for variable is shared by all iterations; capturing i
            // would make every callback read its final value.
            UITweener _twn = _twns[i] ;
            // For 6 tweeners and 3 objects there are 2 per object: tweeners 0 and 1 pair with
            // object 0, 2 and 3 with object 1, 4 and 5 with object 2.
            GameObject _obj = _objs[i / (_twns.Count / _objs.Count)] ;

            _twns[i].AddOnFinished(delegate() 
            {
                Destroy(_twn) ;
                Destroy(_obj) ;
            }) ;
        }

        _twns.Clear() ;
        _objs.Clear() ;
    } 

    /// <summary>
    /// Fades run together, then f_fadeInDelay, the move into the ball, f_delayBeforeBounce, the
    /// bounce, f_bounceDelay, the move to the log, hiding both and 0.3 s more; with the defaults
    /// the fixed waits add up to 0.3 + 0.4 + 0.3 + 0.3 = 1.3 s.
    /// </summary>
    public DG.Tweening.Sequence DOStart(UITexture _tex_char, UISprite _spr_ball)
    {
        Sequence _sequence = DOTween.Sequence() ;
        
        _sequence.Append(DOTweenUtil.DOCopyAndPlayAllTweens(twn_start.twn_start_fadeInChar.gameObject, _tex_char.gameObject)) ;
        _sequence.Join(DOTweenUtil.DOCopyAndPlayAllTweens(twn_start.twn_start_fadeInBall.gameObject, _spr_ball.gameObject)) ;
        
        _sequence.AppendInterval(twn_start.f_fadeInDelay) ;
        
        // Started from a callback, so the sequence does not wait for the move-in tweens; only
        // f_delayBeforeBounce separates them from the bounce.
        _sequence.AppendCallback(delegate() 
        {
            DOTweenUtil.DOCopyAndPlayAllTweens(twn_start.twn_start_MoveCharInBall.gameObject, _tex_char.gameObject) ;
            twn_start.ps_start_MoveCharInBall.Play(true) ;
            AudioSet.PlayOneShot("ballCharGoBall");
        }) ;
        
        _sequence.AppendInterval(twn_start.f_delayBeforeBounce) ;
        
        _sequence.Append(DOTweenUtil.DOCopyAndPlayAllTweens(twn_start.twn_start_BallBounce.gameObject, _spr_ball.gameObject)) ;
        
        _sequence.AppendInterval(twn_start.f_bounceDelay) ;
        
        _sequence.AppendCallback(delegate() 
        {
            AudioSet.PlayOneShot("ballGoHole");
        }) ;
        
        _sequence.Append(DOTweenUtil.DOCopyAndPlayAllTweens(twn_start.twn_start_MoveBallToLog.gameObject, _spr_ball.gameObject)) ;
        _sequence.AppendCallback(delegate() 
        {
            _tex_char.gameObject.SetActive(false) ;
            _spr_ball.gameObject.SetActive(false) ;
        }) ;

        _sequence.AppendInterval(0.3f) ;

        return _sequence ;
    }

    /// <summary>
    /// The particle system is placed and played when the sequence starts and is not waited for.
    /// </summary>
    public DG.Tweening.Sequence DOLight(UISprite _spr_light)
    {
        Sequence _sequence = DOTween.Sequence() ;

        _sequence.AppendCallback(delegate() 
        {
            twn_light.ps_light.transform.position = _spr_light.transform.position ;
            twn_light.ps_light.Play(true) ;
        }) ;

        _sequence.Append(DOTweenUtil.DOCopyAndPlayAllTweens(twn_light.trans_light.gameObject, _spr_light.gameObject)) ;

        return _sequence ;
    }

    /// <summary>
    /// Setup runs at once, not at play time: the target takes the source's sprite, size and place,
    /// the reward tween starts from the source, and the target replaces the source on screen.
    /// </summary>
    public DG.Tweening.Sequence DOReward(UISprite _source, UISprite _target)
    {
        _target.spriteName = _source.spriteName ;
        _target.MakePixelPerfect() ;

        // The target is placed under the source to take its position, then handed back to its old
        // parent; the Transform.parent setter keeps the world placement it just got.
        Transform _tran = _target.transform.parent ;
        Utils.SetParentAndResetLocalTransform(_source.transform, _target.transform) ;
        _target.transform.parent = _tran ;
        
        twn_reward.twn.from = _source.transform ;
        
        _target.gameObject.SetActive(true) ;
        _source.gameObject.SetActive(false) ;
        
        Sequence _sequence = DOTween.Sequence() ;
        _sequence.Append(DOTweenUtil.DOCopyAndPlayAllTweens(twn_reward.trans_target.gameObject, _target.gameObject)) ;

        return _sequence ;
    }

    public UISprite[] d_sprs ;
    public Transform[] d_trans ;
    public UITexture d_char ;
    public UISprite d_ball ;
    public UISprite d_light ;
    public UISprite d_rewardSrc ;
    public UISprite d_reward ;

    /// <summary>
    /// DOTween plays new sequences automatically under its default settings, so none of these tests
    /// calls Play.
    /// </summary>
    [ContextMenu("1. Play All (delay 2 secs)")]
    void d_debug()
    {
        Sequence _sequence = DOTween.Sequence() ;
        _sequence.AppendInterval(2f) ;
        _sequence.Append(DOGenerateIcons(new List<UISprite>(d_sprs), new List<Transform>(d_trans))) ;
        _sequence.Append(DOStart(d_char, d_ball)) ;
    }
    [ContextMenu("2. Play Icon Fade In (delay 2 secs)")]
    void d_debug2()
    {
        Sequence _sequence = DOTween.Sequence() ;
        _sequence.AppendInterval(2f) ;
        _sequence.Append(DOGenerateIcons(new List<UISprite>(d_sprs), new List<Transform>(d_trans))) ;
    }

    [ContextMenu("5. Play Icon Fade Out (delay 2 secs)")]
    void d_debug5()
    {
        Sequence _sequence = DOTween.Sequence() ;
        _sequence.AppendInterval(2f) ;
        _sequence.Append(DOUngenerateIcons(new List<UISprite>(d_sprs), new List<Transform>(d_trans))) ;
    }

    [ContextMenu("3. Play Starting (delay 2 secs)")]
    void d_debug3()
    {
        Sequence _sequence = DOTween.Sequence() ;
        _sequence.AppendInterval(2f) ;
        _sequence.Append(DOStart(d_char, d_ball)) ;
    }

    [ContextMenu("4. Play Get Reward")]
    void d_debug4()
    {
        Sequence _sequence = DOTween.Sequence() ;
        _sequence.AppendInterval(2f) ;
        _sequence.Append(DOReward(d_rewardSrc, d_reward)) ;
    }

    /// <summary>
    /// Shared by tests 6 and 7: test 6 fills them with prompt tweeners and clones, and test 7
    /// passes them to REMOVEPromptIcons, which empties them.
    /// </summary>
    List<UITweener> _6_twns = new List<UITweener>() ;
    List<GameObject> _6_gos = new List<GameObject>() ;

    [ContextMenu("6. Add Prompt Icons")]
    void d_debug6()
    {
        Sequence _sequence = DOTween.Sequence() ;
        _sequence.AppendInterval(2f) ;
        _sequence.AppendCallback(delegate() 
        {
            ADDPromptIcons(new List<UISprite>(d_sprs), new List<Transform>(d_trans), ref _6_twns, ref _6_gos) ;
        }) ;
    }

    [ContextMenu("7. Remove Prompt Icons")]
    void d_debug7()
    {
        Sequence _sequence = DOTween.Sequence() ;
        _sequence.AppendInterval(2f) ;
        _sequence.AppendCallback(delegate()
        {
            REMOVEPromptIcons(ref _6_twns, ref _6_gos) ;
        }) ;

    }
    
    private static TweenCallback mk ;

    public void addListeners()
    {
    }
    public void removeListeners()
    {
    }
    private void Awake()
    {
    }
    private void Start () 
    {
        addListeners() ;
    }
    private void OnDestroy()
    {
        removeListeners() ;
    }
    
    // Update is called once per frame
    void Update () 
    {
    }
}
