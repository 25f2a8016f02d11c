// Stand-in for NGUI 3.0's UILabel: holds its text and font; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;
    public Font trueTypeFont;
}
