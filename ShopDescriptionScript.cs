/*
 * Fills the shop's detail panel for the selected entry and animates its effect line.
 * UpdateDescription reads ShopUI.CurrentEquipTag and CurrentEquipID and picks armor (tags below
 * 5), a weapon (tag 5) or a shop item (tag 6) from the user state. It writes the name,
 * description, owned count and buy/equip button text, then compares the selected gear's table
 * stats against the gear currently in use through Status. UpdateEffectLine only raises a flag;
 * Update then grows EffectLine.fillAmount each frame until it is full, so the line must be reset
 * to 0 first for the animation to replay.
 */
using UnityEngine;

public class ShopDescriptionScript : MonoBehaviour 
{
	public ShopUIScript ShopUI;
	public UILabel EquipName;
	public UILabel EquipDescription;
	public GameObject EquipDescOBJ;
    public GameObject ItemDescOBJ;
	public UILabel ItemDescription;
    public UILabel ItemFlaskWarning;
    public UILabel ItemCount;
	public UISprite EffectLine;
    public UISprite WeaponDamageTypeIcon;
    public Transform DamageTypeIconDefaultPosition;
    public Transform DamageTypeIconEnglishPosition;
    public GameObject StatusIconObjs;
    public Transform StatusIconDefaultPosition;
    public Transform StatusIconEnglishPosition;
    public WeaponArmorStatusScript Status;

    /// <summary> 更新道具说明标签 </summary>
	public void UpdateDescription()
	{
		// Clears the previous comparison first, so a tag 6 item, which sets no status, leaves the
		// stat panel empty instead of showing the last gear's numbers.
		Status.ClearStatus();

		// 把 Description 拉回最笈头
		if(EquipDescription.transform.parent != null &&
		   EquipDescription.transform.parent.GetComponent<UIDraggablePanel>() != null)
		{
			// Scrolls the description panel back to its start so the new text is not shown at an
			// old scroll offset.
			EquipDescription.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		}

		string enhanceString = "";
		string describeString = "";
		// countString gets the owned count appended in the item branch, e.g. "x3"; if no item is
		// found it stays a bare "x".
		string countString = "x";
		// isArmorCanUpgrade marks owned gear and switches the button from buy to equip;
		// isArmorUpgraded marks gear already in use, shown as equipped. Both flags are set for
		// weapons too.
		bool isArmorCanUpgrade = false;
		bool isArmorUpgraded = false;

		UserState state = GameApp.GetInstance().GetUserState();

        // Cleared on every call; only the weapon branch assigns a sprite.
        WeaponDamageTypeIcon.spriteName = "";

        // 状态栏显示位置调整
        if (LocalizationManager.GetInstance().currentLanguage == EUserLanguage.ENGLISH)
        {
            // English uses its own anchor for the stat icons; every other language shares the
            // default one. Only the anchor's localPosition is copied.
            StatusIconObjs.transform.localPosition = StatusIconEnglishPosition.localPosition;
        }
        else
        {
            StatusIconObjs.transform.localPosition = StatusIconDefaultPosition.localPosition;
        }

		// 装备
        if (ShopUI.CurrentEquipTag < 5)
        {
            EquipDescOBJ.SetActive(true);
            ItemDescOBJ.SetActive(false);

            // CurrentEquipTag doubles as the armor slot index, both for GetArmor and for indexing
            // the worn-id array from GetAvatar.
            Armor armor = state.GetArmor(ShopUI.CurrentEquipTag, ShopUI.CurrentEquipID);
            enhanceString = armor.Name;
            describeString = LocalizationManager.GetInstance().GetString(armor.Description);
            // Any level other than 0 or 15 counts as owned here; the armor is in use when its id
            // matches the one stored for this slot.
            if (armor.Level != 0 && armor.Level != 15)
            {
                isArmorCanUpgrade = true;
                if (armor.GetArmorID() == state.GetAvatar()[ShopUI.CurrentEquipTag])
                {
                    isArmorUpgraded = true;
                }
            }

            // Only tags 0 to 3 refresh ShopUI.SuitState with the armor's set element and suit id.
            if (ShopUI.CurrentEquipTag < 4)
                ShopUI.SuitState.Refresh(ShopUI.CurrentEquipTag, armor.SetElement, armor.SuitId);

        }
        // Weapon
        else if (ShopUI.CurrentEquipTag == 5)
		{
            EquipDescOBJ.SetActive(true);
            ItemDescOBJ.SetActive(false);

            // CurrentEquipID is used directly as the index into the weapon list.
            Weapon weapon = state.GetWeapons()[ShopUI.CurrentEquipID];
            enhanceString = weapon.Name;
            describeString = LocalizationManager.GetInstance().GetString(weapon.Description);
            if (weapon.Level != 0 && weapon.Level != 15)
            {
                isArmorCanUpgrade = true;
                // The weapon is in use if its gun id appears anywhere in the battle loadout; the
                // loop stops at the first match.
                short[] currentWeapons = state.GetBattleWeaponIDs();
                for (int i = 0; i < currentWeapons.Length; i++ )
                {
                    if(weapon.GetGunID() == currentWeapons[i])
                    {
                        isArmorUpgraded = true;
                        break;
                    }
                }
            }

            WeaponDamageTypeIcon.gameObject.SetActive(true);
            // Each known damage type maps to its own small sprite; any other type hides the icon
            // instead.
            switch (weapon.GetDamageType())
            {
                case PlayerDamageType.BULLET :
                    WeaponDamageTypeIcon.spriteName = "small_1";
                    break;
                case PlayerDamageType.ENERGY:
                    WeaponDamageTypeIcon.spriteName = "small_2";
                    break;
                case PlayerDamageType.EXPLOSION:
                    WeaponDamageTypeIcon.spriteName = "small_3";
                    break;
                case PlayerDamageType.MELEE:
                    WeaponDamageTypeIcon.spriteName = "small_4";
                    break;
                default :
                    WeaponDamageTypeIcon.gameObject.SetActive(false);
                    break;
            }
        }
        else if (ShopUI.CurrentEquipTag == 6)
        {
            EquipDescOBJ.SetActive(false);
            ItemDescOBJ.SetActive(true);

            var stateItems = state.GetItems();
            var shopItems = ShopItemManager.GetInstance().GetShopItemList();
            // CurrentEquipID indexes the shop's item list; an out-of-range id only logs an error
            // and leaves the name and description empty.
            if (ShopUI.CurrentEquipID < shopItems.Count)
            {
                var shopItem = shopItems[ShopUI.CurrentEquipID];
                enhanceString = shopItem.GetName();
                describeString = shopItem.GetDescription();

                // The owned copy is looked up by the shop item's item id, not its list position;
                // its type decides the flask warning and its count fills countString.
                var stateItem = GameApp.GetInstance().GetUserState().GetItems()[shopItem.GetItemID()];
                ItemFlaskWarning.gameObject.SetActive(stateItem.GetItemType() == Item.ItemType.Flask);
                countString += stateItem.GetCount();
            }
            else { Debug.LogError("Error: Shop ItemID = " + ShopUI.CurrentEquipID); }
        }

		
		// The name label's typewriter component is replaced with a fresh one so the reveal
		// restarts on every selection, at 10 characters per second.
		EquipName.text = LocalizationManager.GetInstance().GetString(enhanceString);
		if(EquipName.gameObject.GetComponent<TypewriterEffect>() != null)
		{
			GameObject.Destroy(EquipName.gameObject.GetComponent<TypewriterEffect>());
		}
		TypewriterEffect label = EquipName.gameObject.AddComponent<TypewriterEffect>();
		label.charsPerSecond = 10;

        // 装备
        if (ShopUI.CurrentEquipTag < 6)
        {
            // Armor and weapons write to the equip description and items to the item description;
            // each gets a new typewriter at its default speed.
            EquipDescription.text = describeString;
            if (EquipDescription.gameObject.GetComponent<TypewriterEffect>() != null)
            {
                GameObject.Destroy(EquipDescription.gameObject.GetComponent<TypewriterEffect>());
            }
            EquipDescription.gameObject.AddComponent<TypewriterEffect>();
        }
        // 道具
        else if (ShopUI.CurrentEquipTag == 6)
        {
            ItemDescription.text = describeString;
            if (ItemDescription.gameObject.GetComponent<TypewriterEffect>() != null)
            {
                GameObject.Destroy(ItemDescription.gameObject.GetComponent<TypewriterEffect>());
            }
            ItemDescription.gameObject.AddComponent<TypewriterEffect>();

            ItemCount.text = countString;
        }

		// Owned gear reads equip, or equipped when in use; everything else, including every shop
		// item, reads buy.
		if(isArmorCanUpgrade)
		{
			ShopUI.BuyEquip_Label.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_EQUIP");
			if(isArmorUpgraded)
			{
                ShopUI.BuyEquip_Label.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_EQUIPED");
			}
		}
		else
		{
			ShopUI.BuyEquip_Label.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_BUY");
		}

		// The Min values describe the gear currently in use and the Add values the selected gear;
		// each stays 0 when no table row matches.
		int playerEquipMinDmg = 0;
		float playerEquipMinRate = 0;
		int playerEquipMinHP = 0;
		float playerEquipMinSpd = 0;
		
		if(ShopUI.CurrentEquipTag < 5)
		{
			GameDataTable equipTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.EQUIPMENT);
			// The baseline is the armor id worn in this slot.
			int lastID = GameApp.GetInstance().GetUserState().GetAvatar()[ShopUI.CurrentEquipTag];
			
			// A row matches when column 2 equals the slot tag and column 11 equals the id; column
			// 3 supplies HP, 4 power and 5 speed.
			for(int i = 0; i < equipTable.Count-1; i++)
			{
				int type = equipTable.GetInt(i, 2);
				if(type == ShopUI.CurrentEquipTag)
				{
					int equipID = equipTable.GetInt(i, 11);
					if(equipID == lastID)
					{
						playerEquipMinHP = equipTable.GetInt(i, 3);
						playerEquipMinSpd = equipTable.GetFloat(i, 5);
						playerEquipMinDmg = equipTable.GetInt(i, 4);
						break;
					}
				}
			}
			
			
			int currentID = ShopUI.CurrentEquipID;
			
			int playerEquipAddDmg = 0;
			int playerEquipAddHP = 0;
			float playerEquipAddSpd = 0;
			
			// Same search for the selected id; e.g. worn HP 100 against selected HP 120 is passed
			// as SetStatus(HP, 100, 120, true).
			for(int i = 0; i < equipTable.Count-1; i++)
			{
				int type = equipTable.GetInt(i, 2);
				if(type == ShopUI.CurrentEquipTag)
				{
					int equipID = equipTable.GetInt(i, 11);
					if(equipID == currentID)
					{
						playerEquipAddHP = equipTable.GetInt(i, 3);
						playerEquipAddSpd = equipTable.GetFloat(i, 5);
						playerEquipAddDmg = equipTable.GetInt(i, 4);
						break;
					}
				}
			}
			
			Status.SetStatus(CustomizePlayerStatus.PlayerStatus.HP, playerEquipMinHP, playerEquipAddHP, true);
			Status.SetStatus(CustomizePlayerStatus.PlayerStatus.Speed, playerEquipMinSpd, playerEquipAddSpd, true);
			// Armor power uses the percent variant, while the weapon branch passes power through
			// plain SetStatus.
			Status.SetPercentStatus(CustomizePlayerStatus.PlayerStatus.Power, playerEquipMinDmg, playerEquipAddDmg, true);
		}
		else if(ShopUI.CurrentEquipTag == 5)
		{
			GameDataTable equipTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);

			// The baseline weapon is the first battle weapon.
			int lastID = GameApp.GetInstance().GetUserState().GetBattleWeapons()[0].GunID;

			for(int i = 0; i < equipTable.Count-1; i++)
			{
				// Weapon rows are keyed by column 1; rate comes from column 3 and speed from
				// column 11, but damage comes from the owned weapon's SimpleDamage rounded up,
				// e.g. 12.2 becomes 13.
				int equipID = equipTable.GetInt(i, 1);
				if(equipID == lastID)
				{
					playerEquipMinDmg = Mathf.CeilToInt(GameApp.GetInstance().GetUserState().GetWeapons()[equipID].SimpleDamage());
					playerEquipMinRate = equipTable.GetFloat(i, 3);
					playerEquipMinSpd = equipTable.GetFloat(i, 11);
					break;
				}
			}

			
			int currentID = ShopUI.CurrentEquipID;
			
			int playerEquipAddDmg = 0;
			float playerEquipAddSpd = 0;
			float playerEquipAddRate = 0;
			
			for(int i = 0; i < equipTable.Count-1; i++)
			{
				int equipID = equipTable.GetInt(i, 1);
				if(equipID == currentID)
				{
					playerEquipAddDmg = Mathf.CeilToInt(GameApp.GetInstance().GetUserState().GetWeapons()[equipID].SimpleDamage());
					playerEquipAddRate = equipTable.GetFloat(i, 3);
					playerEquipAddSpd = equipTable.GetFloat(i, 11);
					break;
				}
			}

			Status.SetStatus(CustomizePlayerStatus.PlayerStatus.Power, playerEquipMinDmg, playerEquipAddDmg, true);
			Status.SetStatus(CustomizePlayerStatus.PlayerStatus.FireRate, playerEquipMinRate, playerEquipAddRate, true);
			Status.SetStatus(CustomizePlayerStatus.PlayerStatus.Speed, playerEquipMinSpd, playerEquipAddSpd, true);
		}

	}

	/// <summary>
	/// Set by UpdateEffectLine and cleared by Update once the line is full.
	/// </summary>
	private bool needUpdateEffectLine = false;
	public void UpdateEffectLine()
	{
		needUpdateEffectLine = true;
	}

	private void Update()
	{
		if(needUpdateEffectLine)
		{
			if(EffectLine.fillAmount < 1)
			{
				// RealTime.deltaTime is unscaled time, so the fill runs whatever the time scale;
				// at 1.5 per second a line starting from 0 fills in about two thirds of a second.
				EffectLine.fillAmount += RealTime.deltaTime * 1.5f;
			}
			else
			{
				needUpdateEffectLine = false;
			}
		}
	}
}
