using UnityEngine ;
using System.Collections.Generic ;
using System.Reflection ;

namespace Elixis
{
    /// <summary>
    /// Copies NGUI tween components, with their settings, from template objects onto real ones.
    /// </summary>
    public static class TweenData
    {
        /// <summary>
        /// Adds one tween of the same type per template onto _target, with the template's public
        /// settings. The copies are left disabled until they are played.
        /// </summary>
        public static List<UITweener> CopyAllTweens(UITweener[] _twns, GameObject _target)
        {
            List<UITweener> _copies = new List<UITweener>() ;

            for(int i = 0 ; i < _twns.Length ; ++i)
            {
                UITweener _copy = _target.AddComponent(_twns[i].GetType()) as UITweener ;

                foreach(FieldInfo _field in _twns[i].GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if(!typeof(UITweener).IsAssignableFrom(_field.DeclaringType)) continue ;

                    object _value = _field.GetValue(_twns[i]) ;
                    // Finish callbacks belong to each copy, so the list itself is not shared.
                    if(_value is List<EventDelegate>) _value = new List<EventDelegate>((List<EventDelegate>)_value) ;
                    _field.SetValue(_copy, _value) ;
                }

                _copy.enabled = false ;
                _copies.Add(_copy) ;
            }

            return _copies ;
        }
    }
}
