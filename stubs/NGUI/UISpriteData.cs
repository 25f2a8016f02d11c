// Stand-in for NGUI 3.0's UISpriteData: one sprite of an atlas, by name.
public class UISpriteData
{
    public string name = "Sprite";
}
