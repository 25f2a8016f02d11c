/*
 * Drives one slot in the void list UI. A slot is either an owned void bound to its save data, or
 * an empty placeholder for a type that can still be created. Init sets the slot's identity (index,
 * type, level, save data) and must run before Refresh, which reads those fields to lay out
 * materials, attributes, passive skills and buttons. Button handlers open UIMsgBox prompts whose
 * event ids come back into OnMsgButtonClick, which calls Upgrade, Resolve or ConfirmUpgrade to
 * send a request through either the network manager or the WWW manager. The public methods
 * ShowUpgradeInfo, ReceiveConfirmUpgrade and receiveResolveInfo apply results to the shared user
 * state and the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwVoidIconScript : MonoBehaviour, UIMsgListener
{
    #region UI Widget
    [HideInInspector]
    public int mIndex;
    public UISprite swVoidSelectBackground;
    public UISprite swVoidIcon;
    public UILabel m_SwVoidName;
    public UILabel m_Description;
    public UILabel m_AttributeOne;
    public UILabel m_AttributeTwo;
    public UILabel m_NextAttributeOne;
    public UILabel m_NextAttributeTwo;
    public UILabel m_NextLevelLable;
    public UISprite m_PassiveSkillOne;
    public UISprite m_PassiveSkillTwo;
    public UISprite m_PassiveSkillOneIcon;
    public UISprite m_PassiveSkillTwoIcon;
    public UISprite m_EquipedIcon;
    public GameObject passiveSkillDescription;
    public UILabel m_PassiveSkillDescriptionLable;
    public GameObject equipButton;
    public GameObject resolveButton;
    public GameObject upgradeButton;
    public UILabel m_UpgradeButton;
	public UILabel m_EquipButton;
	/// <summary>
	/// Refresh indexes entries 0 to 3 in a fixed loop, so all four entries must be assigned.
	/// </summary>
	public SwVoidMaterialInfo[] materialNeedObjs = new SwVoidMaterialInfo[4];
    #endregion

	/// <summary>
	/// Alpha targets for SetAlpha. These are the child widgets found in Awake, plus the equipped
	/// icon, which Init adds if it was not collected.
	/// </summary>
	private List<UIWidget> mWidgets = new List<UIWidget>();

    /// <summary>
    /// True when the slot stands for a void not yet created. Upgrade then sends a create request
    /// instead of an upgrade request.
    /// </summary>
    private bool isEmpty = false;
    private SwVoidSavedata m_SwVoidSavedate;
    private UserState mUserState;

    /// <summary>
    /// Stays 0 for an empty slot, so level + 1 = 1 selects the first level's data. For an owned
    /// slot it is copied from the save data.
    /// </summary>
    private byte level = 0;
    private ESwVoidType type;

    /// <summary>
    /// Multiplies every alpha set by SetAlpha. Init resets it to 1.
    /// </summary>
    private float m_BaseAlpha = 1.0f;
    private Color enoughColor = new Color(0, 1.0f, 0);
    private Color notEnoughColor = new Color(1.0f, 0, 0);
    private bool isMaterialEnough;
    /// <summary>
    /// Values from the server that ShowUpgradeInfo stores and ReceiveConfirmUpgrade passes to
    /// RealLevelUp. The confirm prompt must therefore come before the receive step.
    /// </summary>
    private short[] upgradeValue;

    /// <summary>
    /// Key into mUserState.swVoidList. The value 0 is treated as no void: ResetSwVoidSaveData skips
    /// it, and the equipped checks also require SwVoidIdInUsing to be non-zero.
    /// </summary>
    public int swVoidIdOfPlayer;
    // Use this for initialization
    void Awake()
    {
		// Cleared first so a repeated Awake does not leave duplicate widgets.
		mWidgets.Clear();
        // Unity skips inactive children here, so a widget that is hidden at this point is not
        // collected. Init adds the equipped icon for that case.
        foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
        {
            mWidgets.Add(widget);
        }

        // Init, Refresh and all the request handlers read this cached user state, so Awake must
        // have run before any of them.
        mUserState = GameApp.GetInstance().GetUserState();
    }

    void Start()
    {
    }

    // update each frame
    void Update(){}  

    /// <summary>
    /// Entry point for an empty slot. The type is set and level is reset to 0 before the call
    /// passes null save data, so the other overload takes its empty branch and shows the level-1
    /// icon.
    /// </summary>
    public void Init(int index, ESwVoidType newSwVoidType)
    {
        type = newSwVoidType;
        level = 0;
        Init(index,null,0);
    }

	/// <summary>
	/// With save data, the level and type come from the data and the equipped icon is shown.
	/// Without save data, the slot is marked empty and keeps the type and level already in the
	/// fields.
	/// </summary>
	public void Init(int index, SwVoidSavedata swvoidSavedata, int swVoidId)
	{
        m_BaseAlpha = 1.0f;
        mIndex = index;
		swVoidIdOfPlayer = swVoidId;
		if(swvoidSavedata == null)
		{
            isEmpty = true;
            swVoidIcon.spriteName = SwVoidDataManager.GetIconNameOfSwVoid( type, (byte)(level+1) );
            m_BaseAlpha = 1.0f;
		}
		else
		{
            isEmpty = false;
			m_SwVoidSavedate = swvoidSavedata;
            level = m_SwVoidSavedate.GetLevel();
            // The save data's GetType returns the ESwVoidType assigned here.
            type = m_SwVoidSavedate.GetType();

            swVoidIcon.spriteName = SwVoidDataManager.GetIconNameOfSwVoid(type, level);

            // The icon shows only when some void is in use (id not 0) and that id is this slot's
            // player id.
            if ( mUserState.SwVoidIdInUsing != 0 && mUserState.SwVoidIdInUsing == swVoidIdOfPlayer)
            {
                m_EquipedIcon.gameObject.SetActive(true);
                // The Contains check stops the icon from being added twice when Init runs again on
                // the same slot.
                if (mWidgets.Contains(m_EquipedIcon) == false)
                {
                    mWidgets.Add(m_EquipedIcon);
                }
            }
            else
                m_EquipedIcon.gameObject.SetActive(false);


		}
	}

    public void Refresh( )
    {
        // The material panel and the upgrade button appear only when the next level (level + 1) is
        // available for this type.
        if (SwVoidDataManager.GetAvailable(type, (byte)(level + 1)))
        {
            upgradeButton.SetActive(true);
            isMaterialEnough = true;
            short[] materialsNeedNum = SwVoidDataManager.GetMaterialNeedNum((byte)type, (byte)(level + 1));
            short[] materialsNeedId = SwVoidDataManager.GetMaterialNeedId((byte)type, (byte)(level + 1));
            // The wish list is rebuilt on every Refresh: it is cleared here, then each material
            // that is short is flagged as wished below.
            mUserState.swVoidMaterialWishList.Clear();
            // Each slot whose required count is 0 is hidden. For example, a need of 3 with 1 owned
            // shows "1/3" in red, sets isMaterialEnough to false and adds that material to the
            // wishes.
            for (int i = 0; i < 4; ++i)
            {
                if (materialsNeedNum[i] > 0)
                {
                    materialNeedObjs[i].gameObject.SetActive(true);
                    string numString = string.Empty;
                    short material = mUserState.GetMaterialNumber(materialsNeedId[i]);
                    numString += material.ToString();
                    numString += "/";
                    numString += materialsNeedNum[i];
                    materialNeedObjs[i].info.text = numString;
                    bool isEnough = material >= materialsNeedNum[i];
                    materialNeedObjs[i].info.color = isEnough ? enoughColor : notEnoughColor;
                    materialNeedObjs[i].Icon.spriteName = SwVoidDataManager.GetMaterialIconName(materialsNeedId[i]);
                    materialNeedObjs[i].Rarity.spriteName = SwVoidDataManager.GetMaterialRarityName(materialsNeedId[i]);
                    materialNeedObjs[i].materialId = materialsNeedId[i];
                    // Every material shown as required is marked as no longer new.
                    GameApp.GetInstance().GetUserState().SetMaterialIsNew(materialsNeedId[i], false);
                    if (isEnough == false)
                    {
                        isMaterialEnough = false;
                        mUserState.SetMaterialWish(materialsNeedId[i], true);
                    }
                }
                else
                {
                    materialNeedObjs[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            upgradeButton.SetActive(false);
            foreach (SwVoidMaterialInfo info in materialNeedObjs)
            {
                info.gameObject.SetActive(false);
            }

        }

        // Owned slots show their real name, current and next attributes, and passive skills. Empty
        // slots show the level-1 name and description with "???" attributes, and hide the equip
        // and resolve buttons.
        if (m_SwVoidSavedate != null)
        {
            m_UpgradeButton.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_UPGRADE");
            m_SwVoidName.text = m_SwVoidSavedate.GetName();
            m_Description.text = SwVoidDataManager.GetDescriptionOfSwVoid(type, (byte)(level),
                GameApp.GetInstance().GetUserState(), false);
            m_AttributeOne.text = m_SwVoidSavedate.GetAttributeDescription(0);
            m_AttributeTwo.text = m_SwVoidSavedate.GetAttributeDescription(1);

            // Next-level values are shown only below max level; at max they are blanked.
            if (m_SwVoidSavedate.isMaxLevel() == false)
            {
                m_NextLevelLable.gameObject.SetActive(true);
                m_NextAttributeOne.text = m_SwVoidSavedate.GetAttributeNextDescription(0);
                m_NextAttributeTwo.text = m_SwVoidSavedate.GetAttributeNextDescription(1);
            }
            else
            {
                m_NextLevelLable.gameObject.SetActive(false);
                m_NextAttributeOne.text = string.Empty;
                m_NextAttributeTwo.text = string.Empty;
            }
            swVoidIcon.spriteName = SwVoidDataManager.GetIconNameOfSwVoid(type, level);

            m_PassiveSkillOne.gameObject.SetActive(true);
            m_PassiveSkillTwo.gameObject.SetActive(true);

            // A skill not yet revealed shows the "skill_any" sprite. A revealed but inactive skill
            // is drawn at half alpha.
            if (m_SwVoidSavedate.isPassiveSkillShow(0))
            {
                m_PassiveSkillOneIcon.spriteName = SwVoidDataManager.GetIconNameOfPassiveSkill(
                    m_SwVoidSavedate.GetPassiveSkillId(0));
                if (m_SwVoidSavedate.isPassiveSkillActive(0))
                {
                    m_PassiveSkillOneIcon.alpha = 1;
                }
                else
                {
                    m_PassiveSkillOneIcon.alpha = 0.5f;
                }
            }
            else
            {
                m_PassiveSkillOneIcon.spriteName = "skill_any";
            }

            if (m_SwVoidSavedate.isPassiveSkillShow(1))
            {
                m_PassiveSkillTwoIcon.spriteName = SwVoidDataManager.GetIconNameOfPassiveSkill(
                    m_SwVoidSavedate.GetPassiveSkillId(1));
                if (m_SwVoidSavedate.isPassiveSkillActive(1))
                {
                    m_PassiveSkillTwoIcon.alpha = 1;
                }
                else
                {
                    m_PassiveSkillTwoIcon.alpha = 0.5f;
                }
            }
            else
            {
                m_PassiveSkillTwoIcon.spriteName = "skill_any";
            }

            equipButton.SetActive(true);
            resolveButton.SetActive(true);
        }
        else
        {
            m_UpgradeButton.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_CREATE");
            m_SwVoidName.text = SwVoidDataManager.GetFinalNameFromIndex(type, (byte)(1));
            // The true flag here and the false flag in the owned branch mark which kind of slot
            // the description is for.
            m_Description.text = SwVoidDataManager.GetDescriptionOfSwVoid(type, (byte)(1),
                GameApp.GetInstance().GetUserState(), true);
            m_AttributeOne.text = "???";
            m_AttributeTwo.text = "???";
            m_NextLevelLable.gameObject.SetActive(false);
            m_NextAttributeOne.text = string.Empty;
            m_NextAttributeTwo.text = string.Empty;
            swVoidIcon.spriteName = SwVoidDataManager.GetIconNameOfSwVoid(type, (byte)(level + 1));

            m_PassiveSkillOne.gameObject.SetActive(false);
            m_PassiveSkillTwo.gameObject.SetActive(false);
            m_PassiveSkillOneIcon.spriteName = string.Empty;
            m_PassiveSkillTwoIcon.spriteName = string.Empty;

            equipButton.SetActive(false);
            resolveButton.SetActive(false);
        }

        // Runs last so the equip label and icon match the user state after the other fields
        // change. It does nothing for an empty slot.
        CheckEquipState();

    }

    /// <summary>
    /// For an owned slot, CheckEquipState then sets the icon again from SwVoidIdInUsing, so the
    /// argument only persists on an empty slot.
    /// </summary>
    public void Equip(bool equip = true)
    {
        m_EquipedIcon.gameObject.SetActive(equip);
        CheckEquipState();
    }

    public void Select()
    {
        swVoidSelectBackground.gameObject.SetActive(true);
        // Refreshes on selection so the selected slot shows current material counts and rebuilds
        // the wish list.
        Refresh();
    }
    public void UnSelect()
    {
        swVoidSelectBackground.gameObject.SetActive(false);
    }

    /// <summary>
    /// NGUI calls this with true on press down, and only that case asks the menu to update.
    /// </summary>
    void OnPress(bool isPress)
    {
        if (isPress)
        {
            SwVoidMenuScript.mInstance.SetNeedUpdate();
        }
    }

    /// <summary>
    /// Each widget gets alpha times m_BaseAlpha. For example, 0.5 with a base of 1 gives 0.5.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        foreach (UIWidget w in mWidgets)
        {
            w.alpha = alpha * m_BaseAlpha;
        }
    }


    /// <summary>
    /// Uses isMaterialEnough from the last Refresh. Enough materials opens prompt 50 (create or
    /// upgrade). Too few opens prompt 54, whose confirm opens the purchase page.
    /// </summary>
    public void ClickUpgradeButton()
    {
        if (isMaterialEnough)
        {
            if (isEmpty == true)
            {
                UIMsgBox.instance.ShowMessage((UIMsgListener)this, LocalizationManager.GetInstance().GetString("LOC_VOID_CREATE_TIPS"), (byte)UIMsg.UIMsgButtonStyle.BUTTON_OKANDCANCEL, (byte)50);
            }
            else
            {
                UIMsgBox.instance.ShowMessage((UIMsgListener)this, LocalizationManager.GetInstance().GetString("LOC_VOID_UPGRADE"), (byte)UIMsg.UIMsgButtonStyle.BUTTON_OKANDCANCEL, (byte)50);
            }
        }
        else
        {
            UIMsgBox.instance.ShowMessage((UIMsgListener)this, LocalizationManager.GetInstance().GetString("LOC_VOID_MATERIAL_NOTENOUGH"), (byte)UIMsg.UIMsgButtonStyle.BUTTON_OKANDCANCEL, (byte)54);
        }
    }

    // send upgrade query to server
    public void Upgrade()
    {
        // create new swvoid, send create query
        if (isEmpty == true)
        {
            // At the slot limit, no request is sent; the menu's count button handler runs instead.
            if (mUserState.swVoidList.Count >= mUserState.swvoidCountLimit)
            {
                SwVoidMenuScript.mInstance.OnButtonClick(SwVoidMenuScript.mInstance.voidCountBack);
            }
            else
            {
                // With internet, a live server connection uses the network manager. Otherwise the
                // WWW request is sent and the menu waits for online info.
                if ( GameApp.GetInstance().IsConnectedToInternet() == true)
                {
                    CustomizeUIScript.mInstance.WaitForSwVoid();
                    if (GameApp.GetInstance().IsConnectedToServer())
                    {
                        SwVoidCreateRequest scr = new SwVoidCreateRequest(type);
                        GameApp.GetInstance().GetNetworkManager().SendRequest(scr);
                    }
                    else
                    {
                        SwVoidCreateWWWRequest scr = new SwVoidCreateWWWRequest(type);
                        GameApp.GetInstance().GetWWWManager().SendRequest(scr);
                        SwVoidMenuScript.mInstance.WaitOnlineInfo();
                    }
                }
                else
                {
                    // Shown whenever there is no internet, here and in the other request methods.
                    UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
                }
            }

        }
        // existed in bag and upgrade, send upgrade and comfirm process
        else
        {
            if ( GameApp.GetInstance().IsConnectedToInternet() == true)
            {
                CustomizeUIScript.mInstance.WaitForSwVoid();
                if (GameApp.GetInstance().IsConnectedToServer())
                {
                    SwVoidUpgradeRequest sur = new SwVoidUpgradeRequest(m_SwVoidSavedate.GetId());
                    GameApp.GetInstance().GetNetworkManager().SendRequest(sur);
                }
                else
                {
                    SwVoidUpgradeWWWRequest sur = new SwVoidUpgradeWWWRequest(m_SwVoidSavedate.GetId());
                    GameApp.GetInstance().GetWWWManager().SendRequest(sur);
                    SwVoidMenuScript.mInstance.WaitOnlineInfo();
                }
            }
            else
            {
                UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
            }
        }
    }

    /// <summary>
    /// Second step of an upgrade, reached from prompt 52 after ShowUpgradeInfo. Only the WWW path
    /// refreshes the slot right away.
    /// </summary>
    public void ConfirmUpgrade()
    {
        if (GameApp.GetInstance().IsConnectedToInternet() == true)
        {
            CustomizeUIScript.mInstance.WaitForSwVoid();
            // send confirm signal
            if (GameApp.GetInstance().IsConnectedToServer())
            {
                SwVoidUpgradeConfirmRequest sur = new SwVoidUpgradeConfirmRequest(m_SwVoidSavedate.GetId());
                GameApp.GetInstance().GetNetworkManager().SendRequest(sur);
            }
            else
            {
                SwVoidUpgradeConfirmWWWRequest sur = new SwVoidUpgradeConfirmWWWRequest(m_SwVoidSavedate.GetId());
                GameApp.GetInstance().GetWWWManager().SendRequest(sur);
                SwVoidMenuScript.mInstance.WaitOnlineInfo();
                Refresh();
            }
        }
        else
        {
            UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
        }
    }

    /// <summary>
    /// If this void is equipped, it is taken off before the level change and put back on after it
    /// with the player's skills. The level up applies the values stored by ShowUpgradeInfo.
    /// </summary>
    public void ReceiveConfirmUpgrade()
    {
        if (swVoidIdOfPlayer == mUserState.SwVoidIdInUsing && mUserState.SwVoidIdInUsing != 0)
        {
            mUserState.swVoidList[swVoidIdOfPlayer].TakeOff();
        }
        SwVoidDataManager.RealLevelUp(mUserState.swVoidList[swVoidIdOfPlayer], upgradeValue);
        // Level is read back from the list entry so Refresh and the analytics below use the new
        // level.
        level = mUserState.swVoidList[swVoidIdOfPlayer].GetLevel();
        Refresh();
        if (swVoidIdOfPlayer == mUserState.SwVoidIdInUsing && mUserState.SwVoidIdInUsing != 0)
        {
            mUserState.swVoidList[swVoidIdOfPlayer].TakeOn(mUserState.playerSkill);
        }

        mUserState.AnalysisManager.VoidUpgrade((int)m_SwVoidSavedate.GetType(), level);
        // The achievement check runs for any level from 4 upward.
        if ( level >= 4)
        mUserState.Achievement.CheckAchievement_VoidLevel5();

    }

    /// <summary>
    /// Refresh runs before the values are stored. A null array stores null and shows no prompt.
    /// Otherwise the prompt lists both attribute names with their rolled values and routes to event
    /// 52.
    /// </summary>
    public void ShowUpgradeInfo(short[] onlineUpgradeValue)
    {
        Refresh();
        upgradeValue = onlineUpgradeValue;
        if (upgradeValue != null)
        { 
            string msgToshow = LocalizationManager.GetInstance().GetString("LOC_VOID_UPGRADE_CONFIRM") + "\n";
            msgToshow += m_SwVoidSavedate.GetAttributeName(0) + " " + upgradeValue[0].ToString() + "\n";
            msgToshow += m_SwVoidSavedate.GetAttributeName(1) + " " + upgradeValue[1].ToString();
            // The good-luck check needs both values at their maximum for level + 1, with the
            // current level equal to 3.
            if (SwVoidDataManager.IsAttributeMax(m_SwVoidSavedate.GetAttributeId(0), (byte)(level + 1), upgradeValue[0]) 
                && SwVoidDataManager.IsAttributeMax(m_SwVoidSavedate.GetAttributeId(1), (byte)(level + 1), upgradeValue[1])
                && level == 3)
            {
                mUserState.Achievement.CheckAchievement_GOODLUCK();
            }

            UIMsgBox.instance.ShowMessage((UIMsgListener)this, msgToshow, (byte)UIMsg.UIMsgButtonStyle.BUTTON_OKANDCANCEL, (byte)52);
        }
    }

    /// <summary>
    /// Needs owned save data. Both branches open the panel: an unrevealed skill shows a general
    /// tip, and an inactive skill gets an extra tip line after its name and description.
    /// </summary>
    public void ShowPassiveDescription(int index)
    { 
        if (m_SwVoidSavedate.isPassiveSkillShow(index))
        {
            passiveSkillDescription.SetActive(true);
            m_PassiveSkillDescriptionLable.text = string.Empty;
            m_PassiveSkillDescriptionLable.text += LocalizationManager.GetInstance().GetString(
                SwVoidDataManager.GetNameOfPassiveSkill(m_SwVoidSavedate.GetPassiveSkillId(index)));
            m_PassiveSkillDescriptionLable.text += "\n";
            m_PassiveSkillDescriptionLable.text += LocalizationManager.GetInstance().GetString(
                SwVoidDataManager.GetDescriptionOfPassiveSkill(m_SwVoidSavedate.GetPassiveSkillId(index)));
            if (m_SwVoidSavedate.isPassiveSkillActive(index) == false)
            {
                m_PassiveSkillDescriptionLable.text += "\n";
                m_PassiveSkillDescriptionLable.text += LocalizationManager.GetInstance().GetString("LOC_VOID_PSKILL_TIPS");
            }
        }
        else
        {
            passiveSkillDescription.SetActive(true);
            m_PassiveSkillDescriptionLable.text = LocalizationManager.GetInstance().GetString("LOC_VOID_PSKILL_TIPS_1");
        }
    }

    /// <summary>
    /// Opens prompt 51; confirming it calls Resolve.
    /// </summary>
    public void TryResolve()
    {
        UIMsgBox.instance.ShowMessage((UIMsgListener)this, LocalizationManager.GetInstance().GetString("LOC_VOID_RESOLVE_TIPS"), (byte)UIMsg.UIMsgButtonStyle.BUTTON_OKANDCANCEL, (byte)51);
    }

    public void Resolve()
    {
        if (GameApp.GetInstance().IsConnectedToInternet() == true)
        {
            CustomizeUIScript.mInstance.WaitForSwVoid();
            if (GameApp.GetInstance().IsConnectedToServer())
            {
                SwVoidResolveRequest svr = new SwVoidResolveRequest(m_SwVoidSavedate.GetId());
                GameApp.GetInstance().GetNetworkManager().SendRequest(svr);
            }
            else
            {
                SwVoidResolveWWWRequest svr = new SwVoidResolveWWWRequest(m_SwVoidSavedate.GetId());
                GameApp.GetInstance().GetWWWManager().SendRequest(svr);
                SwVoidMenuScript.mInstance.WaitOnlineInfo();
            }
        }
        else
        {
            UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
        }
    }

    /// <summary>
    /// Focus moves to the previous slot, clamped at 0. For example, mIndex 3 gives 2, while mIndex
    /// 0 or 1 gives 0.
    /// </summary>
    public void receiveResolveInfo()
    {
        int index = mIndex - 1;
        if (index < 0)
        {
            index = 0;
        }

        // The in-use id is cleared before removal, so nothing keeps pointing at the resolved void.
        if (mUserState.SwVoidIdInUsing == swVoidIdOfPlayer)
        {
            mUserState.SwVoidIdInUsing = 0;
        }

        mUserState.ResolveSwVoid(m_SwVoidSavedate.GetId());

        // The cached save data is still read after ResolveSwVoid to log the type and level.
        mUserState.AnalysisManager.ResolveVoid((int)m_SwVoidSavedate.GetType(), m_SwVoidSavedate.GetLevel());

        SwVoidMenuScript.mInstance.SetFocusIndex(index);

        SwVoidMenuScript.mInstance.Refresh(ESwVoidMenuTabState.VOID_TAB);
    }

    /// <summary>
    /// Button 0 is the confirm button. Event 50 leads to Upgrade, 51 to Resolve and 52 to
    /// ConfirmUpgrade. Cancelling 52 counts a cancel for this type and level. Events 0 and 93 only
    /// close the box.
    /// </summary>
    public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        if (whichMsg.EventId == 50)
        {
            if ((int)buttonId == 0)
            {
                UIMsgBox.instance.CloseMessage();
                Upgrade();
            }
            else
            {
                UIMsgBox.instance.CloseMessage();
            }
        }
        else if (whichMsg.EventId == 51)
        {
            if ((int)buttonId == 0)
            {
                UIMsgBox.instance.CloseMessage();
                Resolve();
            }
            else
            {
                UIMsgBox.instance.CloseMessage();
            }
        }
        else if (whichMsg.EventId == 52)
        {
            if ((int)buttonId == 0)
            {
                UIMsgBox.instance.CloseMessage();
                ConfirmUpgrade();
            }
            else
            {
                mUserState.Achievement.AddVoidUpgradeCancels();
                mUserState.AnalysisManager.GetVoidInfo()[(int)m_SwVoidSavedate.GetType()].CancelNum[(int)m_SwVoidSavedate.GetLevel()]++;
                UIMsgBox.instance.CloseMessage();
            }
        }
        else if (whichMsg.EventId == 0)
        {
            UIMsgBox.instance.CloseMessage();
        }
        else if (whichMsg.EventId == 54)
        {
            // The box is closed before either button is handled. Confirm opens the package page
            // only if the IAP screen exists, passing through Nothing first and setting the
            // material chest flag before Package.
            UIMsgBox.instance.CloseMessage();
            if ((int)buttonId == 0)
            {
                if (IapScript.mInstance != null)
                {
                    IapScript.mInstance.OpenPage(IapScript.IapType.Nothing);
                    IapScript.mInstance.IsGotoMaterialChest = true;
                    IapScript.mInstance.OpenPage(IapScript.IapType.Package);
                }
            }
        }
        else if (whichMsg.EventId == 93)
        {
            UIMsgBox.instance.CloseMessage();
        }
    }


    #region EquipProcess
    /// <summary>
    /// Sets the equip button text and the equipped icon from the shared in-use id. An empty slot is
    /// left unchanged.
    /// </summary>
    public void CheckEquipState()
    {
        if (m_SwVoidSavedate != null)
        {
            if (mUserState.SwVoidIdInUsing != 0 && mUserState.SwVoidIdInUsing == swVoidIdOfPlayer)
            {
                m_EquipedIcon.gameObject.SetActive(true);
                m_EquipButton.text = LocalizationManager.GetInstance().GetString("LOC_CUSTOMIZE_TAKEOFF");
            }
            else
            {
                m_EquipedIcon.gameObject.SetActive(false);
                m_EquipButton.text = LocalizationManager.GetInstance().GetString("LOC_BUTTON_EQUIP");
            }
        }
    }
    #endregion

    // data in mUserState.swVoidlist[swVoidIdOfPlayer] may change, must do this before swvoid menu refresh
    public void ResetSwVoidSaveData()
    {
        // Re-reads the entry by id so later reads see the list's current object rather than the
        // one cached by Init.
        if (swVoidIdOfPlayer != 0)
        {
            m_SwVoidSavedate = mUserState.swVoidList[swVoidIdOfPlayer];
        }
    }


}
