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
        /// Starts every tween from its beginning, showing its object first.
        /// </summary>
        public static void DOPlayAllTweens(List<UITweener> _twns)
        {
            for(int i = 0 ; i < _twns.Count ; ++i)
            {
                _twns[i].gameObject.SetActive(true) ;
                _twns[i].ResetToBeginning() ;
                _twns[i].PlayForward() ;
            }
        }

        /// <summary>
        /// The time until the last of the tweens ends: the longest delay plus duration, and one
        /// frame, as a tween played from a sequence's callback first moves on the next frame while
        /// the sequence counts the frame of the callback.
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
        /// and played; the copies are removed when they are done.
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
                    Object.Destroy(_copiedTwns[i]) ;
                }
                _copiedTwns.Clear() ;
            }) ;

            return _sequence ;
        }
    }
}
