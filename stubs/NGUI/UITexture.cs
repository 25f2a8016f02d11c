// Stand-in for NGUI 3.0's UITexture: a widget that holds a texture (UIWidget.mainTexture); nothing is drawn.
public class UITexture : UIWidget
{
}
