// Stand-in for NGUI 3.0's UIButton: a UIButtonColor; clicks reach the object as the OnClick message.
public class UIButton : UIButtonColor
{
}
