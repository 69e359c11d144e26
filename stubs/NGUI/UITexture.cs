// Stand-in for NGUI's UITexture: a widget drawing a texture, its own or its material's.
using UnityEngine;

public class UITexture : UIWidget
{
    private Texture mTexture;
    private Material mMaterial;

    public override Texture mainTexture
    {
        get
        {
            if (mTexture != null) return mTexture;
            return mMaterial != null ? mMaterial.mainTexture : null;
        }
        set { mTexture = value; }
    }

    public Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }
}
