/*
 * Fills one entry of the item selection list from the user state. Init sets the icon, the name
 * and, when asked, a rank lock for an armor part, weapon or consumable item; SetStatus then
 * compares the entry's stats against the equipped or selected one. Refresh replays Init with the
 * stored arguments. Update keeps the collider enabled only while the entry lies inside its drag
 * panel's visible area.
 */
using UnityEngine;

public class SelectItemButton : MonoBehaviour {
    public UISprite Icon;
    public GameObject SelectObj;
    public UISprite SelectFrame;
    public UISprite SuitStateSprite;
    public UISprite SuitStateSpriteBackground;
    public GameObject LockObj;
    public UILabel LockWarning;
    public UILabel ItemCount;
    
    /// <summary>
    /// The ID this entry shows. For armor parts it is matched against armor IDs; for weapons and
    /// items it is used as a key into GetWeapons and GetItems.
    /// </summary>
    protected int mItemID;
    public UILabel  Name;
	public WeaponArmorStatusScript Status;
    public UILabel WeaponLevel;
    public UILabel ItemDescription;
    
    private CustomizeItemType mItemType;
    private bool mCheckLock;
    /// <summary>
    /// Set only when Init finds the entry locked; GetUnlockLevel returns it.
    /// </summary>
    private int mUnlockLevel;
    
    private UIDragPanelContents mDragPanelContent;
    
    //The value of ItemID is useful for Weapon or Item only.
    public int ItemID{
        get { return mItemID; }
    }
    
    void Awake () {
        mDragPanelContent = GetComponent<UIDragPanelContents>();
    }
    
    /// <summary>
    /// Entries scrolled outside the drag panel's visible area have their collider turned off, so
    /// they cannot be clicked there. The collider changes only when visibility changes, and buttons
    /// without UIDragPanelContents are left alone.
    /// </summary>
    void Update () {
        if (mDragPanelContent != null) {
            if (mDragPanelContent.draggablePanel.panel.IsVisible (transform.position)) {
                if (!collider.enabled) {
                    collider.enabled = true;   
                }
            }
            else if (collider.enabled) {
                collider.enabled = false;   
            }
        }
    }
    
    /// <summary>
    /// Nothing is set up when Icon is null, but SetStatus still runs at the end.
    /// </summary>
    public void Init(CustomizeItemType itemType, int itemID, bool checkLock) {
        if (Icon != null) {
            
            mItemID = itemID;
            mItemType = itemType;
            mCheckLock = checkLock;
                        
            // Types up to and including Weapon use an icon name built from the per-type prefix
            // followed by the ID; for example, ID 12 appends "12".
            if ( itemType <= CustomizeItemType.Weapon ) {
                string stringBuffer = UIConstant.EQUIPS_ICON_STRING_PREFIX[(int)itemType];

                stringBuffer += mItemID.ToString();
                Icon.spriteName = stringBuffer;
                
                // When both suit sprites are assigned, every type up to Weapon is looked up in the
                // armor lists by type index. The weapon branch below runs only when a suit sprite
                // is missing.
                if(SuitStateSprite != null && SuitStateSpriteBackground != null){
                	// Types below Bag show a suit sprite named "suits_" plus the armor's set
                	// element, and stop at the first matching armor.
                	if(itemType < CustomizeItemType.Bag){
                		SuitStateSprite.gameObject.SetActive(true);
                		SuitStateSpriteBackground.gameObject.SetActive(true);
                		
                		System.Collections.Generic.List<Armor> tempArmorList = GameApp.GetInstance().GetUserState().GetArmor()[(int)itemType];
                		for(int i = 0;i<tempArmorList.Count;i++){
                			if(tempArmorList[i].GetArmorID() == mItemID ){
                				SuitStateSprite.spriteName = "suits_" + tempArmorList[i].SetElement;
                                Name.text = tempArmorList[i].Name;
                                
                                // An entry is locked when the player's rank is below its PvP
                                // unlock level. For example, rank 4 with level 6 shows the lock,
                                // builds the warning text with 6 and stores 6.
                                if (checkLock) {
                                    int rank = GameApp.GetInstance().GetUserState().GetRank().rankID;
                                    
                                    if (rank < tempArmorList[i].UnlockPVPLevel) {
                                        LockObj.SetActive(true);
                                        
                                        LockWarning.text = LocalizationManager.GetInstance().GetString("LOC_ICON_26" , tempArmorList[i].UnlockPVPLevel);
                                        mUnlockLevel = tempArmorList[i].UnlockPVPLevel;
                                    }
                                }
                                
                                break;
                			}
                		}
                	}else{
                		System.Collections.Generic.List<Armor> tempArmorList = GameApp.GetInstance().GetUserState().GetArmor()[(int)itemType];
                		// This loop has no break, so the last matching armor sets the name and the
                		// lock.
                		for(int i = 0;i<tempArmorList.Count;i++){
                			if(tempArmorList[i].GetArmorID() == mItemID ){
                			    Name.text = tempArmorList[i].Name;
                                
                                if (checkLock) {
                                    int rank = GameApp.GetInstance().GetUserState().GetRank().rankID;
                                    
                                    if (rank < tempArmorList[i].UnlockPVPLevel) {
                                        LockObj.SetActive(true);
                                        
                                        LockWarning.text = LocalizationManager.GetInstance().GetString("LOC_ICON_26" , tempArmorList[i].UnlockPVPLevel);
                                        mUnlockLevel = tempArmorList[i].UnlockPVPLevel;
                                    }
                                }
                			}
                		}
                        
                        SuitStateSprite.gameObject.SetActive(false);
                        SuitStateSpriteBackground.gameObject.SetActive(false);
                	}
                }else if(itemType == CustomizeItemType.Weapon){
                    Weapon weapon = GameApp.GetInstance().GetUserState().GetWeapons()[mItemID];
                    Name.text = weapon.Info;
                    WeaponLevel.text = "LV " + weapon.Level;
                    
                    if (checkLock) {
                        int rank = GameApp.GetInstance().GetUserState().GetRank().rankID;
                                    
                        if (rank < weapon.UnlockPVPLevel) {
                            LockObj.SetActive(true);
                            
                            LockWarning.text = LocalizationManager.GetInstance().GetString("LOC_ICON_26" , weapon.UnlockPVPLevel);
                            WeaponLevel.gameObject.SetActive(false);
                            mUnlockLevel = weapon.UnlockPVPLevel;
                        }
                    }
                }
                // Equipment and weapon entries hide the count label.
                if (ItemCount != null) {
                    ItemCount.gameObject.SetActive(false);
                }
            } else if (itemType == CustomizeItemType.Item) {
                // Items hide the stat panel and show their stock count instead.
                Status.gameObject.SetActive(false);
                
                Item item = GameApp.GetInstance().GetUserState().GetItems()[ItemID];
                
                Icon.spriteName = item.GetIconName();
                Icon.MakePixelPerfect();
                Name.text = item.GetItemName();
                ItemDescription.text = item.GetItemDescription();
                
                if (ItemCount != null) {
                    ItemCount.gameObject.SetActive(true);
                    ItemCount.text = item.GetCount().ToString();
                }
            }
        }
        
        SetStatus(itemType);
    }


    /// <summary>
    /// Finds a baseline stat set and a candidate stat set in the same table and passes both to
    /// Status. Any value whose ID is not found stays 0.
    /// </summary>
    private void SetStatus(CustomizeItemType itemType) {
        Status.ClearStatus();
        
        int orgPower = 0;
        float orgFireRate = 0;
        
        int orgHP = 0;
        float orgSpeed = 0;
        
        if (itemType < CustomizeItemType.Weapon) {
            // For armor types, the baseline is the avatar's equipped ID for that part. Rows are
            // matched on column 2 for type and column 11 for ID, and columns 3, 5 and 4 are read
            // as HP, speed and power.
            GameDataTable equipmentTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.EQUIPMENT);

            int currentEquip = GameApp.GetInstance().GetUserState().GetAvatar()[(int)itemType];
            
            // The scan stops before the table's last row, at Count - 1.
            for (int i = 0; i < equipmentTable.Count - 1; i++) {
                int type = equipmentTable.GetInt( i, 2 );
                
                if (type == (int)itemType) {
                    int id = equipmentTable.GetInt(i, 11);
                    
                    if (id == currentEquip) {
                        orgHP = equipmentTable.GetInt( i, 3 );
                        orgSpeed = equipmentTable.GetFloat( i, 5 );
                        orgPower = equipmentTable.GetInt( i, 4 );
                        break;
                    }
                }
            }
        
        
            int currentItem = mItemID;
            int hp = 0;
            float speed = 0;
            int power = 0;
            
            for (int i = 0; i < equipmentTable.Count - 1; i++) {
                int type = equipmentTable.GetInt( i, 2 );
                
                if (type == (int)itemType) {
                    int id = equipmentTable.GetInt(i, 11);
                    
                    if (id == currentItem) {
                        hp = equipmentTable.GetInt( i, 3 );
                        speed = equipmentTable.GetFloat( i, 5 );
                        power = equipmentTable.GetInt( i, 4 );
                        break;
                    }
                }
            }

            Status.SetStatus(CustomizePlayerStatus.PlayerStatus.HP, orgHP, hp, false);
            Status.SetStatus(CustomizePlayerStatus.PlayerStatus.Speed, orgSpeed, speed, false);
            // Power is shown as a percentage change rather than a plain value.
            Status.SetPercentStatus(CustomizePlayerStatus.PlayerStatus.Power, orgPower, power, false);
        } else if (itemType == CustomizeItemType.Weapon) {
            // For weapons, the baseline is the weapon in the slot selected on the customize
            // screen, so a selection must exist. Power is SimpleDamage rounded up, so 12.2 becomes
            // 13; fire rate and speed come from columns 3 and 11.
            GameDataTable weaponTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);

            int currentWeaponID = CustomizeUIScript.mInstance.GetSelectedButton().mItemID;
            for (int i = 0; i < weaponTable.Count - 1; i++) {
                int id = weaponTable.GetInt(i, 1);
                
                if (id == currentWeaponID) {
                    orgPower = Mathf.CeilToInt(GameApp.GetInstance().GetUserState().GetWeapons()[currentWeaponID].SimpleDamage());
                    orgFireRate = weaponTable.GetFloat(i, 3);
                    orgSpeed = weaponTable.GetFloat(i, 11);
                    break;
                }
            }
            
            int weaponID = mItemID;
            int power = 0;
            float fireRate = 0f;
            float speed = 0f;
            
            for (int i = 0; i < weaponTable.Count - 1; i++) {
                int id = weaponTable.GetInt(i, 1);
                
                if (id == weaponID) {
                    power = Mathf.CeilToInt(GameApp.GetInstance().GetUserState().GetWeapons()[weaponID].SimpleDamage());
                    fireRate = weaponTable.GetFloat(i, 3);
                    speed = weaponTable.GetFloat(i, 11);
                    break;
                }
            }
            
            Status.SetStatus(CustomizePlayerStatus.PlayerStatus.Power, orgPower, power, false);
            Status.SetStatus(CustomizePlayerStatus.PlayerStatus.FireRate, orgFireRate, fireRate, false);
            Status.SetStatus(CustomizePlayerStatus.PlayerStatus.Speed, orgSpeed, speed, false);
        }
        
    }

    /// <summary>
    /// Rebuilds the entry from the values stored by the last Init call.
    /// </summary>
    public void Refresh() {
        Init(mItemType, mItemID, mCheckLock);
    }
    
    public int GetUnlockLevel() {
        return mUnlockLevel;
    }
}
