// Stand-in for NGUI's UIPanel: a group of widgets with an alpha and a clipping mode.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Texture2D clipTexture;

    /// <summary>
    /// Nothing is drawn here, so there are no draw calls to rebuild.
    /// </summary>
    public void RebuildAllDrawCalls()
    {
    }
}
