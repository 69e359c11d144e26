// Stand-in for NGUI's UISlider: a bar whose value (also named sliderValue) lies between 0 and 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }

    public float sliderValue
    {
        set { this.value = value; }
    }
}
