// Stand-in for DOTween's TweenCallback: a callback with no arguments.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
