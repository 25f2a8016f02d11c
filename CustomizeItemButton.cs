/*
 * Drives one slot button on the customize screen. Init shows the icon for the weapon, armor piece
 * or item ID in the slot, a suit marker for the first four item types, and an empty-stock warning
 * for items. Clicked plays a sound, asks CustomizeUIScript to open the selection page for the
 * slot's type and highlights the button. Canceled removes the highlight, which Awake also hides at
 * start.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomizeItemButton : MonoBehaviour {
    public UISprite Icon;
    public UISprite SelectedBackground;
    public CustomizeItemType ItemType;
    //武器1 or 武器2 or head or body or arm or foot or item
    public int ButtonId;

    public UISprite SuitStateSprite;
    public UISprite SuitStateSpriteBackground;
    public int mItemID { get; set; } // 目前指向的武器或是裝備或是道具ID

    public UILabel ItemCount;  //道具剩餘數量提示，只有道具需要提示

    //item剩餘數量為0時需要加上req.promt的圖示加以提示
    public GameObject ItemEmptyWarning;
    // Use this for initialization
    void Awake () {
        SelectedBackground.gameObject.SetActive(false);
    }

    public void Init(int itemID)
    {
        mItemID = itemID;
        // ID 0 means the slot is empty; only Weapon and Item get a placeholder sprite, and other
        // types keep whatever sprite they already had.
        if (itemID == 0)
        {
            if (ItemType == CustomizeItemType.Weapon)
            {
                Icon.spriteName = "type_w";
            }
            else if (ItemType == CustomizeItemType.Item)
            {
                Icon.spriteName = "type_i";
            }
        }
        else
        {
            // The icon name is a per-type prefix followed by the ID, so the enum value of ItemType
            // must be a valid index into the prefix table.
            string iconName = UIConstant.EQUIPS_ICON_STRING_PREFIX[(int)ItemType];
            iconName += mItemID.ToString();
            Icon.spriteName = iconName;
        }

        //the ingame suit state label
        if (SuitStateSprite != null && SuitStateSpriteBackground != null)
        {
            // Only types whose value is below 4 have an armor list in GetArmor(); if no armor in
            // that list has this ID, the marker sprite stays unchanged.
            if ((int)ItemType < 4)
            {
                SuitStateSprite.gameObject.SetActive(true);
                SuitStateSpriteBackground.gameObject.SetActive(true);
                List<Armor> tempArmors = GameApp.GetInstance().GetUserState().GetArmor()[(int)ItemType];
                for (int i = 0; i < tempArmors.Count; i++)
                {
                    if (tempArmors[i].GetArmorID() == mItemID)
                    {
                        SuitStateSprite.spriteName = "suits_" + tempArmors[i].SetElement;
                        break;
                    }
                }
            }
            else
            {
                SuitStateSprite.gameObject.SetActive(false);
                SuitStateSpriteBackground.gameObject.SetActive(false);
            }
        }
        
        if (ItemCount != null && ItemEmptyWarning != null)
        {
            if (ItemType == CustomizeItemType.Item && mItemID > 0)
            {
                // For items, the icon from the item record replaces the prefixed name set above,
                // and the warning shows when the count is 0 or less.
                Item itemls = GameApp.GetInstance().GetUserState().GetItems()[mItemID];
                Icon.spriteName = itemls.GetIconName();
                if (itemls.GetCount() > 0)
                {
                    ItemEmptyWarning.SetActive(false);
                }
                else
                {
                    ItemEmptyWarning.SetActive(true);
                }


                ItemCount.gameObject.SetActive(false);
                ItemCount.text = Mathf.Min(itemls.GetCount(), itemls.GetEquipCount()).ToString();
            }
            else
            {
                ItemCount.gameObject.SetActive(false);
                ItemEmptyWarning.SetActive(false);
            }
        }


    }
    public void Clicked()
    {
        AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);

        switch (ItemType)
        {
            case CustomizeItemType.Head:
            case CustomizeItemType.Body:
            case CustomizeItemType.Arm:
            case CustomizeItemType.Foot:
            case CustomizeItemType.Bag:
                // The first argument is true for the armor-like types and false for Weapon and
                // Item; any other type opens no page but is still highlighted below.
                CustomizeUIScript.mInstance.OpenSelectItemPage(true, ItemType);
                break;
            case CustomizeItemType.Weapon:
            case CustomizeItemType.Item:
                CustomizeUIScript.mInstance.OpenSelectItemPage(false, ItemType);
                break;

        }
        SelectedBackground.gameObject.SetActive(true);

    }

    public void Canceled()
    {
        SelectedBackground.gameObject.SetActive(false);
    }
}
