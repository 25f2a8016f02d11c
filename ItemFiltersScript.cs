using UnityEngine;

public class ItemFiltersScript : MonoBehaviour
{
    public UIButton Filter1; //根據type
    public UIButton Filter2; //根據曾經購買
    public UIButton Filter3; //根據可解鎖等級升序
    public UIButton Filter4; //根據可解鎖等級降序
    public UIButton Filter5; //根據花費
}
