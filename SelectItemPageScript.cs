/*
 * Drives the customise screen's page for picking one armor piece, weapon or item, plus a colour
 * for armor. OpenPage rebuilds the button grids from what the user owns and marks the current
 * choice. Item clicks update a six-slot preview selection that InterMissionScript can show.
 * Confirm writes weapon and item choices to the user state and hands armor choices to
 * CustomizeUIScript. The weapon or item slot being edited is taken from whichever button
 * CustomizeUIScript has selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectItemPageScript : MonoBehaviour
{
	/// <summary>
	/// COLOR_TYPES and COLORS are parallel arrays: colour button i pairs COLOR_TYPES[i] with
	/// COLORS[i], so both must keep the same length and order.
	/// </summary>
	public static readonly EChangeColorType[] COLOR_TYPES = new EChangeColorType[] {
		EChangeColorType.NONE, EChangeColorType.GOLDEN, EChangeColorType.WHITE, EChangeColorType.BLACK,
		EChangeColorType.APPLE_GREEN, EChangeColorType.CYSTAL_PINK, EChangeColorType.RED_CHANGE,
		EChangeColorType.PURPLE_CHANGE, EChangeColorType.BLUE_CHANGE, EChangeColorType.GREEN_CHANGE };
	public static readonly Color[] COLORS = new Color[] {
		Color.white, new Color(1f, 0.84f, 0f), Color.white, Color.black,
		new Color(0.55f, 0.71f, 0f), new Color(1f, 0.6f, 0.8f), Color.red,
		new Color(0.5f, 0f, 0.5f), Color.blue, Color.green };

	public UIGrid ItemGrid;
	public SelectItemButton ItemTemplate;
	public SelectItemButton WeaponTemplate;
	public UIGrid ColorGrid;
	public FloatColorButton ColorTemplate;
	public GameObject ConfirmButton;
	public UILabel TitleLabel;

	private CustomizeItemType mItemType;
	private List<SelectItemButton> mItemList = new List<SelectItemButton>();
	private List<FloatColorButton> mColorList = new List<FloatColorButton>();
	private int mSelectedID;
	private int mSelectedColor = -1;
	/// <summary>
	/// InitEquipSel fills the first five entries from the avatar and the sixth with the first
	/// battle weapon's gun id; OnItemClick writes the entry at the clicked type's numeric value.
	/// </summary>
	private short[] mEquipSel = new short[6];

	void Awake()
	{
		// The templates stay hidden; only their clones are shown.
		ItemTemplate.gameObject.SetActive(false);
		WeaponTemplate.gameObject.SetActive(false);
		ColorTemplate.gameObject.SetActive(false);
		UIEventListener.Get(ConfirmButton).onClick += OnButtonClick;
		InitEquipSel();
	}

	public void InitEquipSel()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		short[] avatar = userState.GetAvatar();
		mEquipSel = new short[6];
		// At most five avatar entries are copied, and a shorter avatar leaves the remaining
		// entries at 0.
		for (int i = 0; i < avatar.Length && i < 5; i++)
		{
			mEquipSel[i] = avatar[i];
		}
		mEquipSel[5] = (short)userState.GetBattleWeapons()[0].GetGunID();
	}

	public void ResetAvatar(short[] new_avatar)
	{
		// The caller's array is kept, not copied, so later item clicks write into it.
		mEquipSel = new_avatar;
	}

	public void OpenPage(CustomizeItemType itemType)
	{
		mItemType = itemType;
		// Each opening starts with no colour chosen, so Confirm leaves the colour alone unless one
		// is clicked.
		mSelectedColor = -1;
		UserState userState = GameApp.GetInstance().GetUserState();
		// The slot is the index of the weapon or item button selected in CustomizeUIScript, and it
		// is used only for weapons and items.
		int slot = GetSlot();
		if (itemType < CustomizeItemType.Weapon)
		{
			mSelectedID = userState.GetAvatar()[(int)itemType];
		}
		else if (itemType == CustomizeItemType.Weapon)
		{
			mSelectedID = userState.GetBattleWeaponIDs()[slot];
		}
		else
		{
			mSelectedID = userState.GetBattleItemIDs()[slot];
		}
		if (TitleLabel != null)
		{
			TitleLabel.text = itemType.ToString();
		}

		// Buttons from a previous opening are destroyed before new ones are made, so reopening the
		// page does not pile them up.
		ClearList();
		// Lock marks are checked only while CustomizeUIScript reports being in the loadout, and
		// items are never checked.
		bool checkLock = CustomizeUIScript.mInstance != null && CustomizeUIScript.mInstance.IsInLoadout();
		if (itemType < CustomizeItemType.Weapon)
		{
			foreach (Armor armor in userState.GetArmor()[(int)itemType])
			{
				if (armor.IsOwned())
				{
					AddItem(armor.GetArmorID(), checkLock);
				}
			}
		}
		else if (itemType == CustomizeItemType.Weapon)
		{
			foreach (Weapon weapon in userState.GetWeapons().Values)
			{
				if (weapon.IsOwned())
				{
					AddItem(weapon.GetGunID(), checkLock);
				}
			}
		}
		else
		{
			foreach (Item item in userState.GetItems().Values)
			{
				if (item.GetCount() > 0)
				{
					AddItem(item.GetItemID(), false);
				}
			}
		}
		ItemGrid.Reposition();

		// Only types below Bag get a colour row; for other types, the colour list stays empty.
		if (itemType < CustomizeItemType.Bag)
		{
			for (int i = 0; i < COLOR_TYPES.Length; i++)
			{
				GameObject obj = Instantiate(ColorTemplate.gameObject) as GameObject;
				obj.name = "Color" + i;
				obj.transform.parent = ColorGrid.transform;
				obj.SetActive(true);
				FloatColorButton colorButton = obj.GetComponent<FloatColorButton>();
				colorButton.SetColor(COLORS[i]);
				colorButton.SetHighlight(false);
				UIEventListener.Get(obj).onClick += OnColorClick;
				mColorList.Add(colorButton);
			}
			ColorGrid.Reposition();
		}
		RefreshHighlight();
	}

	private int GetSlot()
	{
		if (CustomizeUIScript.mInstance == null)
		{
			return 0;
		}
		CustomizeItemButton[] buttons = mItemType == CustomizeItemType.Weapon ? CustomizeUIScript.mInstance.Weapons : CustomizeUIScript.mInstance.Items;
		// IndexOf gives -1 when the selected button is not in the chosen array, which Max turns
		// into slot 0; without a CustomizeUIScript, the slot is also 0.
		return Mathf.Max(0, System.Array.IndexOf(buttons, CustomizeUIScript.mInstance.GetSelectedButton()));
	}

	private void AddItem(int id, bool checkLock)
	{
		// Weapons use their own template, and every other type uses the item template.
		GameObject obj = Instantiate((mItemType == CustomizeItemType.Weapon ? WeaponTemplate : ItemTemplate).gameObject) as GameObject;
		obj.name = "Item" + id;
		obj.transform.parent = ItemGrid.transform;
		obj.SetActive(true);
		SelectItemButton button = obj.GetComponent<SelectItemButton>();
		button.Init(mItemType, id, checkLock);
		UIEventListener.Get(obj).onClick += OnItemClick;
		mItemList.Add(button);
	}

	private void ClearList()
	{
		foreach (SelectItemButton button in mItemList)
		{
			Destroy(button.gameObject);
		}
		mItemList.Clear();
		foreach (FloatColorButton button in mColorList)
		{
			Destroy(button.gameObject);
		}
		mColorList.Clear();
	}

	private void RefreshHighlight()
	{
		foreach (SelectItemButton button in mItemList)
		{
			// The item button whose id matches mSelectedID shows its selection mark, and the
			// colour button at mSelectedColor is highlighted; -1 highlights no colour.
			button.SelectObj.SetActive(button.ItemID == mSelectedID);
		}
		for (int i = 0; i < mColorList.Count; i++)
		{
			mColorList[i].SetHighlight(i == mSelectedColor);
		}
	}

	private void OnItemClick(GameObject go)
	{
		SelectItemButton button = go.GetComponent<SelectItemButton>();
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
		mSelectedID = button.ItemID;
		RefreshHighlight();
		// Armor and weapon clicks update the preview at once, while item clicks only move the
		// highlight.
		if (mItemType <= CustomizeItemType.Weapon)
		{
			mEquipSel[(int)mItemType] = (short)mSelectedID;
			if (InterMissionScript.GetInstance() != null)
			{
				InterMissionScript.GetInstance().ChangeAvatar(mEquipSel, mItemType == CustomizeItemType.Weapon);
			}
			if (mItemType < CustomizeItemType.Bag && CustomizeUIScript.mInstance != null)
			{
				CustomizeUIScript.mInstance.RefreshTempSuitState(mSelectedID);
			}
		}
	}

	private void OnColorClick(GameObject go)
	{
		int index = mColorList.IndexOf(go.GetComponent<FloatColorButton>());
		// Types at or after RED_CHANGE in the enum need the multi-colour unlock; without it, the
		// click only plays the cancel sound.
		if (COLOR_TYPES[index] >= EChangeColorType.RED_CHANGE && !GameApp.GetInstance().GetUserState().GetMultiColorUnlocked())
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			return;
		}
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_SELECT);
		mSelectedColor = index;
		RefreshHighlight();
	}

	private void OnButtonClick(GameObject go)
	{
		if (go != ConfirmButton)
		{
			return;
		}
		foreach (SelectItemButton button in mItemList)
		{
			// If the selected entry still shows its lock mark, confirming is blocked and the lobby
			// purchase hint opens instead.
			if (button.ItemID == mSelectedID && button.LockObj.activeSelf)
			{
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
				if (LobbyScript.mInstance != null)
				{
					LobbyScript.mInstance.pvpExpIap.gameObject.SetActive(true);
					LobbyScript.mInstance.pvpExpIap.InitInfo("LOC_PVP_IAP_HINT1");
				}
				return;
			}
		}
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
		Confirm();
	}

	private void Confirm()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		int slot = GetSlot();
		if (mItemType < CustomizeItemType.Weapon)
		{
			// Colour data is written to the current customisation only when a colour was clicked
			// since the page opened.
			if (mItemType < CustomizeItemType.Bag && mSelectedColor >= 0)
			{
				AvatarColorData colorData = userState.GetCurrentCustomize().mAvatarColorArray[(int)mItemType];
				colorData.mMode = (byte)COLOR_TYPES[mSelectedColor];
				colorData.mColor = COLORS[mSelectedColor];
				colorData.mCurrentEquipID = (byte)mSelectedID;
			}
			short[] avatar = userState.GetAvatar();
			// ConfirmEquips receives a copy of the avatar with only this type's entry changed; the
			// array from GetAvatar is not written here.
			short[] avatars = new short[avatar.Length];
			for (int i = 0; i < avatar.Length; i++)
			{
				avatars[i] = avatar[i];
			}
			avatars[(int)mItemType] = (short)mSelectedID;
			CustomizeUIScript.mInstance.ConfirmEquips(avatars);
			return;
		}
		if (mItemType == CustomizeItemType.Weapon)
		{
			short[] weaponIDs = userState.GetBattleWeaponIDs();
			for (int i = 0; i < weaponIDs.Length; i++)
			{
				// If the chosen weapon already sits in another slot, that slot takes this slot's
				// old weapon, so the two swap: slots [3, 7], editing slot 0 and choosing 7, become
				// [7, 3].
				if (i != slot && weaponIDs[i] == mSelectedID)
				{
					userState.SetBattleWeaponID(i, weaponIDs[slot]);
				}
			}
			userState.SetBattleWeaponID(slot, mSelectedID);
		}
		else
		{
			short[] itemIDs = userState.GetBattleItemIDs();
			for (int i = 0; i < itemIDs.Length; i++)
			{
				// Items swap the same way, written straight into the array that GetBattleItemIDs
				// returned.
				if (i != slot && itemIDs[i] == mSelectedID)
				{
					itemIDs[i] = itemIDs[slot];
				}
			}
			itemIDs[slot] = (short)mSelectedID;
		}
		// Only weapon and item changes reach this Save; the armor branch returned earlier without
		// calling it.
		GameApp.GetInstance().Save();
		CustomizeUIScript.mInstance.Refresh();
	}
}
