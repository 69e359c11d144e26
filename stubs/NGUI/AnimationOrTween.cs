// Stand-in for NGUI's AnimationOrTween enums: the direction a tween or animation plays in.
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Forward = 1,
    }
}
