/*
 * Plays a coin's move tween, and on finished resets its position and both tweens to the start,
 * then reports back to the controller.
 */
using UnityEngine;


public class GenedCoinView : MonoBehaviour 
{
    public GenCoinMachineController controller;
    public TweenTransform tt_coin;
    public TweenAlpha ta_coin;

    public void play()
    {
        tt_coin.PlayForward();
    }

    public void reset()
    {
        this.gameObject.transform.localPosition = Vector3.zero;

        tt_coin.ResetToBeginning();
        ta_coin.ResetToBeginning();
    }

    public void finished()
    {
        reset();
        controller.finishedShowGetCoin(this);
    }
}
