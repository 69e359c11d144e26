using UnityEngine ;
using System.Collections.Generic ;

using DG.Tweening ;

namespace Elixis
{
    /// <summary>
    /// Plays NGUI tweens from DOTween sequences, and measures how long they last.
    /// </summary>
    public static class DOTweenUtil
    {
        /// <summary>
        /// Starts every tween from its beginning, showing its object first as an NGUI play does.
        /// The returned sequence lasts as long as the tweens.
        /// </summary>
        public static Sequence DOPlayAllTweens(List<UITweener> _twns)
        {
            for(int i = 0 ; i < _twns.Count ; ++i)
            {
                _twns[i].gameObject.SetActive(true) ;
                _twns[i].ResetToBeginning() ;
                _twns[i].PlayForward() ;
            }

            Sequence _sequence = DOTween.Sequence() ;
            _sequence.AppendInterval(GetTweensDuration(_twns)) ;

            return _sequence ;
        }

        /// <summary>
        /// The time until the last of the tweens ends: the longest delay plus duration, and the
        /// frame a tween played now waits before it first moves.
        /// </summary>
        public static float GetTweensDuration(List<UITweener> _twns)
        {
            float _duration = 0 ;

            for(int i = 0 ; i < _twns.Count ; ++i)
            {
                _duration = Mathf.Max(_duration, _twns[i].delay + _twns[i].duration) ;
            }

            return _duration + Time.deltaTime ;
        }

        /// <summary>
        /// When the sequence plays, the tweens of _source and its children are copied onto _target
        /// and played; the copies are removed, at their end state, when they are done.
        /// </summary>
        public static Sequence DOCopyAndPlayAllTweens(GameObject _source, GameObject _target)
        {
            UITweener[] _twns = _source.GetComponentsInChildren<UITweener>(true) ;
            List<UITweener> _copiedTwns = new List<UITweener>() ;

            Sequence _sequence = DOTween.Sequence() ;
            _sequence.AppendCallback(delegate() 
            {
                _copiedTwns.AddRange(TweenData.CopyAllTweens(_twns, _target)) ;
                DOPlayAllTweens(_copiedTwns) ;
            }) ;
            _sequence.AppendInterval(GetTweensDuration(new List<UITweener>(_twns))) ;
            _sequence.AppendCallback(delegate() 
            {
                for(int i = 0 ; i < _copiedTwns.Count ; ++i)
                {
                    if(_copiedTwns[i].style == UITweener.Style.Once) _copiedTwns[i].Sample(1f, true) ;
                    Object.Destroy(_copiedTwns[i]) ;
                }
                _copiedTwns.Clear() ;
            }) ;

            return _sequence ;
        }
    }
}
