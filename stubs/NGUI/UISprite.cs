// Stand-in for NGUI's UISprite: a widget drawing the sprite named spriteName.
public class UISprite : UIWidget
{
    public string spriteName;
}
