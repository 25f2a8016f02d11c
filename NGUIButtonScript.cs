/*
 * Routes a click to an action chosen by ButtonType: Exit loads the StartMenu scene, ChangePage
 * passes Value to ShopUI.ChangePage, and PurchaseEquip and Equip do nothing here.
 */
using UnityEngine;
public enum NGUIButtonType : byte
{
    PurchaseEquip,
    Equip,
    Exit,
    ChangePage
}
public class NGUIButtonScript: MonoBehaviour
{
    public ShopUIScript ShopUI;
    public NGUIButtonType ButtonType;
    public int Value = -1;

    void OnClick()
    {
        switch (ButtonType)
        {
            case NGUIButtonType.Exit:
                Application.LoadLevel("StartMenu");
                break;
            case NGUIButtonType.ChangePage:
                ShopUI.ChangePage(Value);
                break;
        }
    }
}
