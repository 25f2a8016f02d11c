// Stand-in for NGUI 3.0's UISprite: holds its atlas, sprite name and fill; nothing is drawn.
public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public float fillAmount = 1f;
    public bool invert;
}
