/*
 * Drives the shop's horizontal carousel of armor, weapon or shop-item cards. ShowEquips clears the
 * children, builds one card per entry for the chosen tag, and shifts the row so the equipped entry
 * starts at StartPosition. While needUpdate is set, Update calls ArrangeItems each frame: it
 * scales every card by its world x against five marker points and treats the largest card as the
 * centre. When the centre changes, that card is raised and the previous one dimmed, and
 * OnEquipSelected writes the new ID into m_equipSel, the per-tag preview selection that is sent to
 * the avatar and status views. DragFinished, hooked to UICenterOnChild, applies the preview and
 * clears needUpdate.
 */
using UnityEngine;

public class ScrollEquipsScript : MonoBehaviour
{
    public ShopUIScript ShopUI;
    public Camera UICamera;

    public GameObject EquipTemplate;
    public GameObject Weapon_ItemTemplate;

    public GameObject PointLeft;
    protected float XLeft;
    public GameObject PointLeftMiddle;
    protected float XLeftMiddle;
    public GameObject PointMiddle;
    protected float XMiddle;
    public GameObject PointRightMiddle;
    protected float XRightMiddle;
    public GameObject PointRight;
    protected float XRight;

    /// <summary>
    /// Local position the currently equipped card is moved to once ShowEquips has laid out the row.
    /// </summary>
    public Vector3 StartPosition = new Vector3(204, 0, 0);
    /// <summary>
    /// Local x spacing between neighbouring cards; card n is first placed at n * ItemSpace.
    /// </summary>
    public int ItemSpace = 102;
    /// <summary>
    /// Local position of the card matching m_equipSel for the shown tag; ShowEquips subtracts it
    /// from every card so that card lands on StartPosition.
    /// </summary>
    protected Vector3 CurrentEquipObjPosition = Vector3.zero;

    /// <summary>
    /// Minimum seconds between centre-card checks in ArrangeItems; scaling still runs every call.
    /// </summary>
    protected float UpdateDepthTime = 0.017f;
    protected float LastUpdateDepthTime;
    /// <summary>
    /// Child index of the card treated as centred; -1 means none, so the next ArrangeItems call
    /// always counts its centre as a change.
    /// </summary>
    protected int LastCenterChildID = -1;
    protected float mEquipScaleForUI = 80;
    protected float mEquipHideZOffset = 50;
    private bool mDragging;

    // save current 7 equip IDs, index same as armor type
    private short[] m_equipSel = new short[7];
    /// <summary>
    /// Set by ShowEquips and SetNeedUpdate, cleared by DragFinished; ArrangeItems only runs from
    /// Update while it is true.
    /// </summary>
    private bool needUpdate = true;
    private UserState mUserState;

    public void Init()
    {
        //save data reference and create a clone of avatar.
        mUserState = GameApp.GetInstance().GetUserState();
        // Awake runs before Start, so m_equipSel is filled from the saved avatar before Start
        // sends it to ChangeAvatar.
        CreateClone();
    }

    void Awake()
    {
        Init();        
    }

    void Start()
    {

        // Only the world x of each marker is kept; ArrangeItems compares these with each card's
        // world x, so both use the same space.
        XLeft = PointLeft.transform.position.x;
        XLeftMiddle = PointLeftMiddle.transform.position.x;
        XMiddle = PointMiddle.transform.position.x;
        XRightMiddle = PointRightMiddle.transform.position.x;
        XRight = PointRight.transform.position.x;

        LastUpdateDepthTime = Time.time;
        if (InterMissionScript.GetInstance() != null)
        {
            InterMissionScript.GetInstance().ChangeAvatar(m_equipSel, true);
        }
        // Registers DragFinished as the callback for when UICenterOnChild finishes centring a
        // card.
        gameObject.GetComponent<UICenterOnChild>().onFinished = DragFinished;
    }

    void Update()
    {
        if (needUpdate)
        {
            ArrangeItems();
        }
    }

    /// <summary>
    /// Show specific equipment of armor parts
    /// </summary>
    public void ShowEquips(int tag) //开启商城界面 清空ScrollEquipsObj,根据tag生成这个界面
    {
        // Weapon pages skip this refresh; other tags redraw the avatar preview with the current
        // selection before the row is rebuilt.
        if (tag != (int)BodyType.Weapon)
        {
            if (InterMissionScript.GetInstance() != null)
            {
                InterMissionScript.GetInstance().ChangeAvatar(m_equipSel, true);
            }
        }

        // Forces the next ArrangeItems pass to treat whichever card is centred as newly selected
        // and call OnEquipSelected.
        LastCenterChildID = -1;

        //destroy the old items
        for (int i = 0, count = transform.childCount; i < count; i++)
        {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }

        GetComponent<UIDraggablePanel>().ResetPosition();
                
        SetNeedUpdate();

        // Tags below Weapon are armor slots and index armors directly, one list per slot.
        if (tag < (int)BodyType.Weapon)
        {
            System.Collections.Generic.List<System.Collections.Generic.List<Armor>> armors = mUserState.GetArmor();

            // Instantiate item templates by armor type which showed in body part tag
            System.Collections.Generic.List<Armor> armorList = armors[tag];
            for (int i = 0; i < armorList.Count; i++)
            {
                GameObject objItem = Instantiate(EquipTemplate) as GameObject;
                objItem.transform.parent = transform;
                objItem.transform.localPosition = new Vector3(i * ItemSpace, 0, 0);
                objItem.transform.localRotation = Quaternion.identity;
                objItem.transform.localScale = Vector3.one;

                // With i below armorList.Count, the remainder always equals i.
                int index = i % armorList.Count;

                ShopItemContainter item = objItem.GetComponent<ShopItemContainter>();
                item.EquipIcon.spriteName = UIConstant.EQUIPS_ICON_STRING_PREFIX[tag] + armorList[index].GetArmorID();
                item.EquipIcon.depth = 0;
                item.EquipIcon.MakePixelPerfect();
                item.EquipIcon.transform.localScale = Vector3.one * 0.5f;
                item.LockIcon.depth = 1;
                item.EquipID = armorList[index].GetArmorID();
                item.SetPrice(armorList[index], tag);
                item.SetSuitStateSprite(armorList[index]);
                if (armorList[i].Level == 0)
                {
                    item.SetLock();
                }

                if (armorList[index].GetArmorID() == m_equipSel[tag]) // 選中當前裝備
                {
                    CurrentEquipObjPosition = objItem.transform.localPosition;
                }
            }
        }
        else if (tag == (int)BodyType.Weapon)
        {
            System.Collections.Generic.Dictionary<int, Weapon> weapons = mUserState.GetWeapons();
            System.Collections.Generic.List<Weapon> tmpWeapons = new System.Collections.Generic.List<Weapon>();
            foreach (Weapon weapon in weapons.Values)
            {
                // Builds tmpWeapons in ascending DisplayOrder by inserting each weapon at its
                // sorted place.
                SortWeaponByDisplayOrder(weapon, tmpWeapons);
            }         

            int itemPosition = 0;
            bool findWeapon = false;
            for (int i = 0; i < tmpWeapons.Count; ++i)
            {
                Weapon weapon = tmpWeapons[i];
                // Skips weapons whose damage type differs from the selected filter; under the
                // MELEE filter a weapon with GunID 14 is kept regardless of type, and a filter
                // value other than these four lets every weapon through.
                if ((ShopUI.ShowWeaponType == PlayerDamageType.BULLET  && weapon.GetDamageType() != PlayerDamageType.BULLET)
                    || (ShopUI.ShowWeaponType == PlayerDamageType.ENERGY && weapon.GetDamageType() != PlayerDamageType.ENERGY)
                    || (ShopUI.ShowWeaponType == PlayerDamageType.EXPLOSION&& weapon.GetDamageType() != PlayerDamageType.EXPLOSION)
                    || (ShopUI.ShowWeaponType == PlayerDamageType.MELEE&& weapon.GetDamageType() != PlayerDamageType.MELEE
                    && weapon.GunID != 14))
                { continue; }

                GameObject objItem = Instantiate(Weapon_ItemTemplate) as GameObject;
                objItem.transform.parent = transform;
                // itemPosition counts only weapons that passed the filter, so shown cards sit next
                // to each other without gaps.
                objItem.transform.localPosition = new Vector3(itemPosition * ItemSpace, 0, 0);
                objItem.transform.localRotation = Quaternion.identity;
                objItem.transform.localScale = Vector3.one;


                int gunId = weapon.GunID;

                ShopItemContainter item = objItem.GetComponent<ShopItemContainter>();
                item.EquipIcon.spriteName = UIConstant.EQUIPS_ICON_STRING_PREFIX[tag] + gunId;
                item.EquipIcon.depth = 0;
                item.EquipIcon.MakePixelPerfect();
                item.EquipIcon.transform.localScale = Vector3.one * 0.5f;
                item.LockIcon.depth = 1;
                item.EquipID = weapons[gunId].GunID;
                item.SetPrice(weapons[gunId]);
                if (weapon.Level == 0)
                {
                    item.SetLock();
                }


                if (weapon.GunID == m_equipSel[tag]) // 選中當前裝備
                {
                    CurrentEquipObjPosition = objItem.transform.localPosition;
                    findWeapon = true;
                }

                //built different type weapons in one row
                itemPosition++;
            }

            // If the selected weapon is filtered out, no offset is applied and the first card
            // lands on StartPosition.
            if (!findWeapon)
            {
                CurrentEquipObjPosition = Vector3.zero;
            }
        }
        else if (tag == (int)BodyType.Unequipable)
        {
            System.Collections.Generic.Dictionary<int, Item> items = mUserState.GetItems();
            System.Collections.Generic.List<ShopItem> shopItemList = ShopItemManager.GetInstance().GetShopItemList();
            int itemPosition = 0;
            foreach (ShopItem item in shopItemList)
            {
                GameObject objItem = Instantiate(Weapon_ItemTemplate) as GameObject;
                objItem.transform.parent = transform;
                objItem.transform.localPosition = new Vector3(itemPosition * ItemSpace, 0, 0);
                objItem.transform.localRotation = Quaternion.identity;
                objItem.transform.localScale = Vector3.one;

                ShopItemContainter shopItemContainer = objItem.GetComponent<ShopItemContainter>();
                shopItemContainer.EquipIcon.spriteName = item.GetIconName();
                shopItemContainer.EquipIcon.depth = 0;
                shopItemContainer.EquipIcon.MakePixelPerfect();
                shopItemContainer.EquipIcon.transform.localScale = Vector3.one * 0.5f;
                shopItemContainer.LockIcon.depth = 1;
                // For shop items EquipID holds the entry's index in the shop list, not an item ID.
                shopItemContainer.EquipID = itemPosition;
                shopItemContainer.SetPrice(item);
               
                itemPosition++;
            }
            CurrentEquipObjPosition = Vector3.zero;//default current position
        }

        GetComponent<UIDraggablePanel>().ResetPosition();

        //modify the start position
        for (int i = 0; i < transform.childCount; i++)
        {
            // Example: the equipped card is the fourth, at local x 3 * 102 = 306; the shift is 204
            // - 306 = -102 for every card, so it moves to 204 and the row keeps its spacing.
            transform.GetChild(i).localPosition += StartPosition - CurrentEquipObjPosition;
        }

        ShopUI.Description.UpdateEffectLine();
    }

    /// <summary>
    /// Arranges the scrolling items.
    /// </summary>
    protected void ArrangeItems()
    {
        // Index of the largest card seen so far; it stays 0 when there are no children.
        int centralObj = 0;

        float maxScale = 1;
        //set scale
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform objChild = transform.GetChild(i);
            float position = objChild.position.x;
            float inPositionX = 0, outPositionX = 0;//動畫起始點及結束點
            float inScale = 1, outScale = 1;//動畫起始大小及結束大小
            bool endScale = false;

            // The four ranges between the five markers ease the scale in: Left to LeftMiddle goes
            // 1 to 1.3, LeftMiddle to Middle goes 1.3 to 1.9, and the two right ranges mirror
            // these through endScale.
            if (XLeft <= position && position <= XLeftMiddle)//第一區段
            {
                inPositionX = XLeft;
                outPositionX = XLeftMiddle;
                inScale = 1f;
                outScale = 1.3f;
            }
            else if (XLeftMiddle < position && position <= XMiddle)//第二區段
            {
                inPositionX = XLeftMiddle;
                outPositionX = XMiddle;
                inScale = 1.3f;
                outScale = 1.9f;

            }
            else if (XMiddle < position && position <= XRightMiddle)//第三區段
            {
                inPositionX = XMiddle;
                outPositionX = XRightMiddle;
                inScale = 1.3f;
                outScale = 1.9f;
                endScale = true;

            }
            else if (XRightMiddle < position && position <= XRight)//第四區段
            {
                inPositionX = XRightMiddle;
                outPositionX = XRight;
                inScale = 1f;
                outScale = 1.3f;
                endScale = true;

            }
            else//範圍外
            {
                // Outside the markers the span is made 1 wide and both scales are 1, so the card
                // ends up at scale 1.
                inPositionX = position;
                outPositionX = position + 1;
                inScale = 1f;
                outScale = 1f;

            }

            //scale動畫距離百分比
            float percent = endScale == false ? (position - inPositionX) / (outPositionX - inPositionX) : 1 - ((position - inPositionX) / (outPositionX - inPositionX));
            percent = Mathf.Lerp(inScale, outScale, percent);

            objChild.localScale = Vector3.one * percent;
            // The lock object gets the inverse of the card scale, e.g. 1 / 1.9 ≈ 0.53 for the
            // centred card.
            objChild.GetComponent<ShopItemContainter>().LockObj.transform.localScale = Vector3.one / percent;
            if (objChild.GetComponent<ShopItemContainter>().NeedShowPVPUnlockTip())
            {
                objChild.GetComponent<ShopItemContainter>().PVPUnlockTip.transform.localScale = Vector3.one / percent;
            }
            // Ties go to the later child because of >=; if every card is at scale 1, the last
            // child is taken as the centre.
            if (percent >= maxScale)
            {
                maxScale = percent;
                centralObj = i;
            }
        }

        // Throttles centre changes to one check per UpdateDepthTime (0.017 s) while scaling still
        // runs every call.
        if (Time.time - LastUpdateDepthTime >= UpdateDepthTime)//矯正時間
        {
            //手指滑動後在正中間的物體時返回跟新後得到的物體
            if (LastCenterChildID != centralObj && centralObj < transform.childCount)
            {
                AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_DRAG);

                ShopItemContainter item = transform.GetChild(centralObj).GetComponent<ShopItemContainter>();
                // The new centre is drawn above the others, and the depths used here are undone
                // for the previous centre below.
                item.Background.depth = 2;
                item.EquipIcon.depth = 3;
                item.LockIcon.depth = 4;

                item.WidgetSet.SetAlpha(1);
                // A locked centre card shows its unlock tip and a half-transparent icon; an
                // unlocked card not yet owned checks whether the player can afford it.
                if (item.LockObj.activeSelf)
                {
                    item.UnlockTip.gameObject.SetActive(true);
                    item.EquipIcon.alpha = 0.5f; 
                }
                else if (!item.OwnedTag.gameObject.activeSelf)
                {
                    item.CheckMoneyOrMithrilEnough();
                }

                if (!item.OwnedTag.gameObject.activeSelf)
                {
                    item.PriceObj.SetActive(true);
                }

                if (item.NeedShowPVPUnlockTip())
                {
                    item.PVPUnlockTip.gameObject.SetActive(true);
                }

                // Guards the first selection after ShowEquips, where LastCenterChildID is -1.
                if (LastCenterChildID >= 0 && LastCenterChildID < transform.childCount)
                {
                    ShopItemContainter pastChoice = transform.GetChild(LastCenterChildID).GetComponent<ShopItemContainter>();
                    pastChoice.Background.depth = -1;
                    pastChoice.EquipIcon.depth = 0;
                    pastChoice.LockIcon.depth = 1;
                    
                    pastChoice.PriceObj.SetActive(false);

                    pastChoice.UnlockTip.gameObject.SetActive(false);
                    if (pastChoice.NeedShowPVPUnlockTip())
                    {
                        pastChoice.PVPUnlockTip.gameObject.SetActive(false);
                    }
                    pastChoice.WidgetSet.SetAlpha(0.5f);
                }
                LastCenterChildID = centralObj;
                // Reports the centred card's EquipID, which updates ShopUI and m_equipSel.
                OnEquipSelected(transform.GetChild(centralObj).GetComponent<ShopItemContainter>().EquipID);
            }
            LastUpdateDepthTime = Time.time;
        }
    }

    /// <summary>
    /// 重新刷新所有物体的可点状态(如金额不足时不能点击等)
    /// </summary>
    public void RefreshAllGoods()
    {
        // Reruns the affordability check on every card, for example after the player's money
        // changes.
        for (int i = 0; i < transform.childCount; i++)
        {
            ShopItemContainter item = transform.GetChild(i).GetComponent<ShopItemContainter>();
            item.CheckMoneyOrMithrilEnough();
        }
    }

    /// <summary>
    /// Called when an item changed
    /// </summary>
    public void OnEquipSelected(int equipID)
    {
        ShopUI.CurrentEquipID = equipID;
        // Tags outside the seven-slot array change ShopUI.CurrentEquipID but leave the preview
        // selection as it is.
        if (ShopUI.CurrentEquipTag < m_equipSel.Length)
        {
            m_equipSel[ShopUI.CurrentEquipTag] = (short)equipID;

        }

        ShopUI.Description.UpdateDescription();

        // Builds the saved loadout (avatar armor IDs plus the first battle weapon in the Weapon
        // slot) to send next to the previewed m_equipSel.
        short[] equips = new short[(int)BodyType.Unequipable];

        short[] armorIDs = mUserState.GetAvatar();
        
        for (int i = 0; i < armorIDs.Length; i++)
        {
            equips[i] = armorIDs[i];
        }

        equips[(int)BodyType.Weapon] = (short)mUserState.GetBattleWeapons()[0].GunID;
        //weapon changed
        if (InterMissionScript.GetInstance() != null)
        {
            InterMissionScript.GetInstance().StatusObj.SetStatus(equips, m_equipSel);// 每次觸發五件裝備設置
        }
    }

    public void CreateClone()
    {
        // save current equipments
        short[] currentAvatars = mUserState.GetAvatar();
        // Copies the saved avatar IDs into the preview slots, then puts the first battle weapon's
        // GunID into the Weapon slot.
        for (int i = 0; i < currentAvatars.Length; i++)
        {
            m_equipSel[i] = currentAvatars[i];
        }
        Weapon weapon = mUserState.GetBattleWeapons()[0];
        m_equipSel[(int)BodyType.Weapon] = (short)weapon.GetGunID();//五個裝備加一個武器
    }

    public void DragFinished()
    {
        bool showPose = false;
        // The avatar is shown with a pose only when the drag ends on the weapon page.
        if (ShopUI.CurrentEquipTag == (int)BodyType.Weapon)
            showPose = true;
        if (InterMissionScript.GetInstance() != null)
        {
            InterMissionScript.GetInstance().ChangeAvatar(m_equipSel, showPose);
        }
        ShopUI.Description.UpdateEffectLine();
        // Stops ArrangeItems until ShowEquips or SetNeedUpdate sets the flag again.
        needUpdate = false;
    }

    public void SetEquipPositionRotationInShop(Transform equipTrans, int tag)
    {
        BodyType equipType = (BodyType)tag;
        switch (equipType)
        {
            case BodyType.Head:
                // Offsets are added to the current local position, so each call shifts the
                // transform again; armor parts are also turned 180 degrees about the vertical
                // axis, Bag and Weapon are only shifted, and other tags are left unchanged.
                equipTrans.localPosition += new Vector3(0, -135, 0);
                equipTrans.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                break;

            case BodyType.Body:
                equipTrans.localPosition += new Vector3(0, -82, 0);
                equipTrans.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                break;

            case BodyType.Arm:
                equipTrans.localPosition += new Vector3(0, -60, 0);
                equipTrans.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                break;

            case BodyType.Foot:
                equipTrans.localPosition += new Vector3(0, -27, 0);
                equipTrans.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                break;
            case BodyType.Bag:
                equipTrans.localPosition += new Vector3(0, 16, -20);
                break;

            case BodyType.Weapon:
                equipTrans.localPosition += new Vector3(0, -10, 0);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Set the flag to call the ArrangeItems function in Update()
    /// </summary>
    public void SetNeedUpdate()
    {
        needUpdate = true;
    }

    /// <summary>
    /// Inserts weapon into a list already sorted by DisplayOrder and always returns true. Example:
    /// orders [1,4,7,9] and 5: left 0, right 3, centre 1 (4 &lt; 5) sets left 1; centre 2 (7 &gt;
    /// 5) sets right 2; the loop ends and 5 goes in at index 2. A value equal to the first element
    /// goes before it, one equal to the last goes after it.
    /// </summary>
    public static bool SortWeaponByDisplayOrder(Weapon weapon, System.Collections.Generic.List<Weapon> weapons)
    {
        if (weapons.Count == 0)
        {
            weapons.Add(weapon);
            return true;
        }

        int left = 0;
        int right = weapons.Count - 1;
        int center = (left + right) / 2;

        //check side values
        if (weapon.DisplayOrder <= weapons[left].DisplayOrder)
        {
            weapons.Insert(left, weapon);
        }
        else if (weapon.DisplayOrder >= weapons[right].DisplayOrder)
        {
            weapons.Insert(right + 1, weapon);
        }
        else //binary search in middle
        {
            while (right - left > 1)
            {
                float value = weapons[center].DisplayOrder;
                if (weapon.DisplayOrder == value)
                {
                    // An equal value in the middle ends the search and is inserted right after the
                    // matching element.
                    left = center;
                    break;
                }
                else if (weapon.DisplayOrder > value)
                {
                    left = center;
                }
                else //less than value
                {
                    right = center;
                }
                center = (left + right) / 2;
            }
            weapons.Insert(left+1, weapon);
        }
        return true;
    }

    public void RefreshAvatar()
    {
        if (InterMissionScript.GetInstance() != null)
        {
            InterMissionScript.GetInstance().ChangeAvatar(m_equipSel, true);
        }
    }

    public void BuyOver()
    {
        // Expects LastCenterChildID to be the index of an existing child, i.e. a card has been
        // centred since ShowEquips.
        ShopItemContainter now_item = transform.GetChild(LastCenterChildID).GetComponent<ShopItemContainter>();
        if (now_item != null) 
        {
            now_item.OwnedTag.gameObject.SetActive(true);
            now_item.PriceObj.SetActive(false);
        }
    }

    public void ResetAvatar(short[] equips)
    {
        // Stores the caller's array itself, so later changes through either reference show up in
        // both.
        m_equipSel = equips;
    }
}
