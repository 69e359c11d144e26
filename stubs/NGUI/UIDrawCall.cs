// Stand-in for NGUI's UIDrawCall: only its clipping modes, as panels name them.
public class UIDrawCall
{
    public enum Clipping
    {
        None,
        TextureMask,
        SoftClip,
    }
}
