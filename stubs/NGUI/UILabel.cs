// Stand-in for NGUI's UILabel: a widget drawing a text.
public class UILabel : UIWidget
{
    public string text = "";
}
