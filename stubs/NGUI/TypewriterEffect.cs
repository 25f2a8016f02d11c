// Stand-in for NGUI 3.0's TypewriterEffect: holds its typing speed; the label's text is shown whole at once.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;
}
