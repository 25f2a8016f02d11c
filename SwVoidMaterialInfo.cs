/*
 * A material cell whose click and update behaviour depends on m_ClickType. In menu modes a click
 * toggles the material info panel through SwVoidMenuScript. In IAP wish mode it toggles one
 * material's wish flag, with the mask shown meaning not wished. In IAP random mode it clears the
 * wishes of the material's whole group. CheckWish and SetMask set the mask from the user state or
 * from the caller. IAP random cells cycle through their group's icons on a timer once
 * SetRandomIapIconList has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwVoidMaterialInfo : MonoBehaviour
{
    /// <summary>
    /// In these switches, CHEST_INFO and any value without a case fall to default and do nothing.
    /// </summary>
    public enum EClickType : int 
    { 
        SWVOID_MENU, 
        CHEST_INFO,
        IAP_WISH,
        IAP_RANDOM,
        SWVOID_MENU_IN_BAG,
    };

    public UILabel info;
    public UISprite Icon;
    public UISprite Rarity;
    public short materialId;
    /// <summary>
    /// Set when this cell opens the menu's info panel. A click while it is true hides the selection
    /// and clears the panel instead.
    /// </summary>
    public bool isShowInfo = false;
    public GameObject selected;
    public GameObject mask;
    public UISprite newTag;

    public EClickType m_ClickType;

    /// <summary>
    /// Group icons and the current position that Update cycles through for random cells.
    /// </summary>
    private List<string> randomIcons;
    private Timer updateTimer = null;
    private byte index = 0;

    public void OnClick()
    {
        switch (m_ClickType)
        {
            case EClickType.SWVOID_MENU:
                // Menu clicks act only while the menu object is active.
                if (SwVoidMenuScript.mInstance != null && SwVoidMenuScript.mInstance.gameObject.activeSelf)
                {
                    if (isShowInfo == false)
                    {
                        SwVoidMenuScript.mInstance.ShowSwVoidMaterialInfo(materialId, this);
                        selected.SetActive(true);
                        isShowInfo = true;
                    }
                    else
                    {
                        selected.SetActive(false);
                        SwVoidMenuScript.mInstance.ClearSwVoidMaterialInfo();
                    }
                }
                break;
            case EClickType.IAP_WISH:
                // Mask and selection are captured before any change so the branches below act on
                // the state before the click. Through IapScript.lastSelected, only one cell keeps
                // its selection at a time.
                bool lastMask = mask.activeSelf;
                bool lastSelect = selected.activeSelf;
                if (IapScript.mInstance.lastSelected != null && IapScript.mInstance.lastSelected != this)
                {
                    IapScript.mInstance.lastSelected.selected.SetActive(false);
                }
                IapScript.mInstance.lastSelected = this;
                // The selection flashes (alpha 1 fading to 0 over 0.5 s) only when the cell was
                // masked and unselected. Otherwise the selection is hidden.
                if (lastSelect == false && lastMask != false)
                {
                    selected.SetActive(true);
                    selected.GetComponent<UISprite>().alpha = 1;
                    TweenAlpha.Begin(selected, 0.5f, 0);
                }
                else
                {
                    selected.SetActive(false);
                }
                // Unmasking sets the wish and masking clears it, then the IAP screen rechecks its
                // wish icons.
                if (lastMask)
                {
                    mask.SetActive(false);
                    GameApp.GetInstance().GetUserState().SetMaterialWish(materialId, true);
                    IapScript.mInstance.RecheckWishIcon(materialId);
                }
                else
                {
                    mask.SetActive(true);
                    GameApp.GetInstance().GetUserState().SetMaterialWish(materialId, false);
                    IapScript.mInstance.RecheckWishIcon(materialId);
                }
                break;
            case EClickType.IAP_RANDOM:
                bool m_lastMask = mask.activeSelf;
                bool m_lastSelect = selected.activeSelf;
                if (IapScript.mInstance.lastSelected != null && IapScript.mInstance.lastSelected != this)
                {
                    IapScript.mInstance.lastSelected.selected.SetActive(false);
                }
                IapScript.mInstance.lastSelected = this;
                // Random cells flash on any click from unselected.
                if (m_lastSelect == false)
                {
                    selected.SetActive(true);
                    selected.GetComponent<UISprite>().alpha = 1;
                    TweenAlpha.Begin(selected, 0.5f, 0);
                }
                // Only a masked random cell acts: it unmasks and clears the wish on every material
                // in its group.
                if (m_lastMask)
                {
                    mask.SetActive(false);
                    short[] ids = SwVoidDataManager.GetMaterialIdsInGroup(materialId);
                    foreach (short id in ids)
                    {
                        GameApp.GetInstance().GetUserState().SetMaterialWish(id, false);
                    }
                    IapScript.mInstance.RecheckWishIcon(materialId, true);
                }
                break;
            case EClickType.SWVOID_MENU_IN_BAG:
                if (SwVoidMenuScript.mInstance != null && SwVoidMenuScript.mInstance.gameObject.activeSelf)
                {
                    if (isShowInfo == false)
                    {
                        SwVoidMenuScript.mInstance.ShowSwVoidMaterialInfoInAllMaterial(materialId, this);
                        selected.SetActive(true);
                        isShowInfo = true;
                    }
                    else
                    {
                        selected.SetActive(false);
                        SwVoidMenuScript.mInstance.ClearSwVoidMaterialInfoInAllMaterial();
                    }
                }
                break;
            default:
                break;
        }
    }

    public void CheckWish()
    {
        switch (m_ClickType)
        {
            case EClickType.IAP_WISH:
                // In wish mode the mask hides when the material is wished. In random mode it hides
                // when IsAllOrNoWishInGroup is true.
                if (GameApp.GetInstance().GetUserState().GetMaterialWish(materialId))
                {
                    mask.SetActive(false);
                }
                else
                {
                    mask.SetActive(true);
                }
                break;
            case EClickType.IAP_RANDOM:
                if (SwVoidDataManager.IsAllOrNoWishInGroup(materialId))
                {
                    mask.SetActive(false);
                }
                else
                {
                    mask.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// In wish mode, masking also hides the selection. Random mode only sets the mask.
    /// </summary>
    public void SetMask(bool isSelected)
    {
        switch (m_ClickType)
        {
            case EClickType.IAP_WISH:
                mask.SetActive(isSelected);
                if (isSelected)
                {
                    selected.SetActive(false);
                }
                break;
            case EClickType.IAP_RANDOM:
                mask.SetActive(isSelected);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fixed icon for random cells with materialId 0 to 3. Other ids keep their current sprite.
    /// </summary>
    public void SetRandomIapIcon()
    {
        if (m_ClickType == EClickType.IAP_RANDOM)
        {
            switch (materialId)
            {
                case 0:
                    Icon.spriteName = "w1";
                    break;
                case 1:
                    Icon.spriteName = "w2";
                    break;
                case 2:
                    Icon.spriteName = "w1";
                    break;
                case 3:
                    Icon.spriteName = "w3";
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Replaces any earlier list with the group's icons and starts a repeating 0.1 s timer that
    /// Update polls.
    /// </summary>
    public void SetRandomIapIconList()
    {
        if (m_ClickType == EClickType.IAP_RANDOM)
        {
            randomIcons = new List<string>();
            short[] ids = SwVoidDataManager.GetMaterialIdsInGroup(materialId);
            foreach (short id in ids)
            {
                randomIcons.Add(SwVoidDataManager.GetMaterialIconName(id));
            }
            updateTimer = new Timer(0.1f, true);
        }
    }

    void Update()
    {
        if (m_ClickType == EClickType.IAP_RANDOM)
        {
            // On each timer tick, an unmasked cell moves to the next icon and wraps. With 3 icons
            // it shows index 1, 2, 0, 1, and so on, because the index grows before it is read. A
            // masked cell shows the fixed icon instead.
            if (updateTimer != null && updateTimer.Ready())
            {
                updateTimer.Do();
                if (!mask.activeSelf)
                {
                    if (randomIcons != null && randomIcons.Count > 0)
                    {
                        index ++;
                        if (index >= randomIcons.Count)
                        {
                            index = 0;
                        }
                        Icon.spriteName = randomIcons[index];
                    }
                }
                else
                {
                    SetRandomIapIcon();
                }
            }
        }
    }
}
