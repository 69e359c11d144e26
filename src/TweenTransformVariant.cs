using UnityEngine ;

namespace Elixis
{
    /// <summary>
    /// Moves its object from one transform to another, in world space: position and scale.
    /// </summary>
    public class TweenTransformVariant : UITweener
    {
        public Transform from ;
        public Transform to ;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            if(from == null || to == null) return ;

            transform.position = Vector3.Lerp(from.position, to.position, factor) ;
            transform.localScale = Vector3.Lerp(from.localScale, to.localScale, factor) ;
        }
    }
}
