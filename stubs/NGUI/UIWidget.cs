// Stand-in for NGUI's UIWidget: the base of every drawn element (colour, alpha, depth, size).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    public virtual Texture mainTexture
    {
        get { return null; }
        set { }
    }

    /// <summary>
    /// Takes the size of the texture drawn, when there is one.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex != null)
        {
            width = tex.width;
            height = tex.height;
        }
    }
}
