// Stand-in for NGUI 3.0's UIImageButton: holds the sprite names of its states.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public string normalSprite;
    public string hoverSprite;
}
