/*
 * Runs a menu that shows an item list as a scrolled row of icons under two tabs: the make tab
 * builds Global.VOID_TYPE_NUM icons, one per ESwVoidType, and the void tab builds one icon per
 * entry in the user state's swVoidList. Init clones the icon template around the selected index,
 * Update rescales and fades the icons through ArrangeIcons until the centring drag finishes, and
 * it polls UICenterOnChild to track which icon sits in the middle. Button handlers and the
 * Receive* response callbacks all act on that centred icon, mLastCenterIcon. The static
 * GetSwVoidDataFromServer sends the data request, and the static mInstance lets other scripts
 * reach the open menu. The menu also has a material chest reward popup and a grid listing every
 * material.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SwVoidMenuScript : MonoBehaviour
{	
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no menu object exists; Show
    /// and outside scripts go through it.
    /// </summary>
    public static SwVoidMenuScript mInstance;
	
	public GameObject exitButton;
	public GameObject upgradeButton;
	public GameObject equipButton;
	public GameObject resolveButton;
	public GameObject passiveSkillButtonOne;
	public GameObject passiveSkillButtonTwo;
	public GameObject addMaterialTestButton;
	public GameObject tabMake;
	public GameObject tabVoid;
	public GameObject upgradeSlotComfirm;
	public GameObject upgradeSlotNotEnoughMithril;
	public GameObject upgradeSlotCancle;
	public GameObject upgradeSlotObject;
	public GameObject passiveSkillDescription;
	public GameObject materialDescription;
	public UILabel materialName;
	public UISprite materialIcon;
	public UILabel materialDes;
	public SwVoidMaterialInfo lastSwVoidMaterialInfo;
	
	public float swVoidSpace;
	public GameObject swVoidIconTemplate;
	public GameObject swVoidIconList;
	/// <summary>
	/// Number of icons Init builds: VOID_TYPE_NUM on the make tab, or the owned-entry count on the
	/// void tab, which is also the numerator of the count label.
	/// </summary>
	private int templateCount;
	
	public UISprite passiveSkillButtonSelectedOne;
	public UISprite passiveSkillButtonSelectedTwo;
	public UILabel materialGroupText;
	public UILabel voidCount;
	public GameObject voidCountBack;
	public UILabel upgradeSlotCost;
	
	private UserState mUserState;
		
	[HideInInspector]
	public List<SwVoidIconScript> m_SwVoidIcons = new List<SwVoidIconScript>();
	/// <summary>
	/// While true, Update rescales every icon and clears both descriptions each frame; DragFinished
	/// sets it false once centring ends and SetNeedUpdate sets it true again.
	/// </summary>
	private bool needUpdate = true;
	protected UICenterOnChild mCenterOnChild;
	private float mLastCheckTime;
	/// <summary>
	/// The centred-object check runs at most once per 0.015 seconds, measured from mLastCheckTime.
	/// </summary>
	private float mCheckCenterChildTime = 0.015f;
	public GameObject PointLeft;
	public GameObject PointLeftMiddle;
	public GameObject PointMiddle;
	public GameObject PointRightMiddle;
	public GameObject PointRight;
	public GameObject OnlineWait;
	
	private SwVoidIconScript mLastCenterIcon;
	/// <summary>
	/// World-space X of the five reference points, read in Start; ArrangeIcons interpolates scale
	/// and alpha between neighbouring pairs of them.
	/// </summary>
	protected float XLeft;
	protected float XLeftMiddle;
	protected float XMiddle;
	protected float XRightMiddle;
	protected float XRight;
	/// <summary>
	/// Index of the icon Init places at local X 0; Update overwrites it with the centred icon's
	/// index.
	/// </summary>
	private int mSelectedIndex;
	/// <summary>
	/// Index of the icon marked as equipped, or -1 when none is marked.
	/// </summary>
	private int mIconEquipIndex;
	
	public bool isWaitForEnterSwVoidStore {get;set;}

	// Material Chest
	public GameObject MaterialChestOkButton;
	public GameObject MaterialChestObj;
	public GameObject MaterialTemplate;
	public GameObject MaterialPanel;
	[HideInInspector]
	public List<UIDailyRewardInfo> materialChestInfo = new List<UIDailyRewardInfo>();
	
	public SwVoidMaterialInfo[] materialNeedObjs;
	public UILabel m_SwVoidName;
	public ESwVoidMenuTabState mMenuState {get;set;}
	public UILabel m_Description;
	public UILabel m_AttributeOne;
	public UILabel m_AttributeTwo;
	public UILabel m_NextAttributeOne;
	public UILabel m_NextAttributeTwo;

	// ShowAllMaterial Panel
	public GameObject ShowAllMaterialButton;
	public UISprite ShowAllBackground;
	public UILabel AllMaterialCount;
	public UISprite AllMaterialNewTag;
	public GameObject AllMaterialListObj;
	public GameObject AllMaterialCloseButton;
	public UIGrid AllMaterialList;
	public GameObject AllMaterialItemTemplate;
	private bool mIsAllMaterialVisible;
	public UILabel materialNameInAllMaterial;
	public UILabel materialDesInAllMaterial;
	public SwVoidMaterialInfo lastSelectedInAllMaterial {get;set;}
	
	/// <summary>
	/// Routes every button through the single OnButtonClick dispatcher and builds the make tab
	/// first; mUserState must be assigned before the Init call because Init reads it.
	/// </summary>
	private void Awake()
    {	
        mInstance = this;

		// Placeholder only, since Init always overwrites it.
		templateCount = 5;	
		mUserState = GameApp.GetInstance().GetUserState();
		mSelectedIndex = 0;
		mIconEquipIndex = -1;
		
		UIEventListener.Get(exitButton).onClick += this.OnButtonClick;
		UIEventListener.Get(upgradeButton).onClick += this.OnButtonClick;
		UIEventListener.Get(equipButton).onClick += this.OnButtonClick;
		UIEventListener.Get(resolveButton).onClick += this.OnButtonClick;
		UIEventListener.Get(passiveSkillButtonOne).onClick += this.OnButtonClick;
		UIEventListener.Get(passiveSkillButtonTwo).onClick += this.OnButtonClick;
		UIEventListener.Get(addMaterialTestButton).onClick += this.OnButtonClick;
		UIEventListener.Get(tabMake).onClick += this.OnButtonClick;
		UIEventListener.Get(tabVoid).onClick += this.OnButtonClick;
		UIEventListener.Get(voidCountBack).onClick += this.OnButtonClick;
		UIEventListener.Get(upgradeSlotComfirm).onClick += this.OnButtonClick;
		UIEventListener.Get(upgradeSlotCancle).onClick += this.OnButtonClick;
		UIEventListener.Get(MaterialChestOkButton).onClick += this.OnButtonClick;
		UIEventListener.Get(ShowAllMaterialButton).onClick += this.OnButtonClick;
		UIEventListener.Get(AllMaterialCloseButton).onClick += this.OnButtonClick;

		Init(true, ESwVoidMenuTabState.MAKE_TAB);
    }
	
    // Use this for initialization
    void Start ()
    {
        // Captured in Start, after Awake's Init, so they hold the reference points' positions when
        // Update first runs ArrangeIcons.
        XLeft = PointLeft.transform.position.x;
		XLeftMiddle = PointLeftMiddle.transform.position.x;
		XMiddle = PointMiddle.transform.position.x;
		XRightMiddle = PointRightMiddle.transform.position.x;
		XRight = PointRight.transform.position.x;
		mLastCheckTime = Time.time;
    }
	
	void OnDestroy()
	{
		mInstance = null;
	}	


    // Update is called once per frame
    void Update ()
	{	
		// While the online-wait overlay is visible, neither arranging nor centre polling happens.
		if (OnlineWait.activeSelf)
			return;

		if (needUpdate == true)
		{			
			ArrangeIcons();
			ClearPassiveSkillDescription();
			ClearSwVoidMaterialInfo();
		}
		
		// When the centred icon changes, the old one is unselected, the new one selected, and its
		// index stored so tab switches and AutoEquipNewVoid use it.
		if (Time.time - mLastCheckTime > mCheckCenterChildTime)
		{
			mLastCheckTime = Time.time;
			// mCenterOnChild is assigned in Init, which Awake always calls, so it is set before
			// Update runs.
			if (mCenterOnChild.centeredObject != null)
			{				
				SwVoidIconScript temp = mCenterOnChild.centeredObject.GetComponent<SwVoidIconScript>();
				if (temp)
				{
					if(temp != mLastCenterIcon)
					{
						if (mLastCenterIcon != null )
						{
							mLastCenterIcon.UnSelect();
						}						
						mLastCenterIcon = temp;
						mLastCenterIcon.Select();
						mSelectedIndex = temp.mIndex;
					}
				}							
			}
		}	
	}
    	
	/// <summary>
	/// Only starts the data request, allowing the first-boss material step; opening the menu is not
	/// done here.
	/// </summary>
	public static void TryShow()
	{					
		GetSwVoidDataFromServer(false);	
	}
	
	public void Show()
	{			
		// Acts on the static instance rather than this object.
		mInstance.gameObject.SetActive(true);		
	}
	
	/// <summary>
	/// Appends to m_SwVoidIcons without clearing it, so a rebuild must go through Refresh.
	/// isFirstTime lets the equipped entry become the selected index only on the first build; later
	/// builds keep the index set by SetFocusIndex.
	/// </summary>
	public void Init(bool isFirstTime, ESwVoidMenuTabState tabState)
	{
		mMenuState = tabState;
		mCenterOnChild = swVoidIconList.GetComponent<UICenterOnChild>();
		// Hooks DragFinished so per-frame arranging stops once centring settles.
		mCenterOnChild.onFinished = DragFinished;
		// Stays 0 on the make tab, so every icon there is initialised from a type instead of owned
		// data.
		int ownTemplateCount = 0;

		switch (mMenuState)
		{
		case ESwVoidMenuTabState.MAKE_TAB:
			tabMake.GetComponent<UISprite>().spriteName = "type_u";
			tabVoid.GetComponent<UISprite>().spriteName = "type_n";
			templateCount = Global.VOID_TYPE_NUM;
			break;
		case ESwVoidMenuTabState.VOID_TAB:
			tabVoid.GetComponent<UISprite>().spriteName = "type_u";
			tabMake.GetComponent<UISprite>().spriteName = "type_n";
			ownTemplateCount = mUserState.swVoidList.Count;
			templateCount = ownTemplateCount;
			break;
		}	

		// Holds the swVoidList keys in enumeration order, so icon i shows the entry stored under
		// key saveDataIndex[i].
		int[] saveDataIndex = new int[templateCount];
		int j = 0;
		
		if (mMenuState == ESwVoidMenuTabState.VOID_TAB)
		{
			foreach (int i in mUserState.swVoidList.Keys)
			{
				saveDataIndex[j] = i;
				
				// An id of 0 means nothing is equipped, so it never matches a key here.
				if (mUserState.SwVoidIdInUsing != 0 && i == mUserState.SwVoidIdInUsing )
				{
					if (isFirstTime)
						mSelectedIndex = j;
					
					mIconEquipIndex = j;
				}					
				j++;				
			}
		}
		
		for (int i = 0; i < templateCount; i++)
		{
			GameObject swVoidIconInstance = Instantiate(swVoidIconTemplate) as GameObject;
			swVoidIconInstance.SetActive(true);
			swVoidIconInstance.transform.parent = swVoidIconList.transform;
			// Offsets icons around the selected one: with swVoidSpace 200 and mSelectedIndex 2,
			// five icons sit at -400, -200, 0, 200 and 400.
			swVoidIconInstance.transform.localPosition = new Vector3((i-mSelectedIndex) * swVoidSpace, 0, 0);
			swVoidIconInstance.transform.localRotation = Quaternion.identity;
			swVoidIconInstance.transform.localScale = Vector3.one;
	
			SwVoidIconScript iconScript = swVoidIconInstance.GetComponent<SwVoidIconScript>();
			m_SwVoidIcons.Add(iconScript);
			
			// On the void tab every index is below ownTemplateCount; on the make tab none are, so
			// icon i gets type i, from 0 to VOID_TYPE_NUM-1.
			if (i < ownTemplateCount)
			{
				iconScript.Init(i, 
					mUserState.swVoidList[saveDataIndex[i]], saveDataIndex[i]);
			}
			else
			{
				iconScript.Init(i, (ESwVoidType)(i - ownTemplateCount));
			}
		}
		mCenterOnChild.Recenter();

		if (tabState == ESwVoidMenuTabState.MAKE_TAB) {
			voidCount.text = string.Empty;
			voidCountBack.gameObject.SetActive(false);
		}else{
			// Shows owned over limit, for example "3/5".
			voidCount.text = templateCount.ToString() + "/" + mUserState.swvoidCountLimit;
			voidCountBack.gameObject.SetActive(true);
		}
		// With no icons (an empty void tab) the action buttons, material slots and text labels are
		// hidden or blanked, because no icon will ever be centred to fill them.
		if (templateCount == 0) {			
			upgradeButton.SetActive(false);
			equipButton.SetActive(false);
			resolveButton.SetActive(false);
			passiveSkillButtonOne.SetActive(false);
			passiveSkillButtonTwo.SetActive(false);
			foreach (var temp in materialNeedObjs) {
				temp.gameObject.SetActive(false);
			}
			m_Description.text = string.Empty;
			m_AttributeOne.text = string.Empty;
			m_AttributeTwo.text = string.Empty;
			m_SwVoidName.text = string.Empty;
			m_NextAttributeOne.text = string.Empty;
			m_NextAttributeTwo.text = string.Empty;
		}

		// The material badge count and new tag are refreshed on every build.
		AllMaterialCount.text = SwVoidDataManager.CalcAllMaterialCount().ToString();
		AllMaterialNewTag.gameObject.SetActive(SwVoidDataManager.HasNewMaterial());
	}
	
	/// <summary>
	/// Compares the sender against each registered object; whichever branch runs, the final
	/// ClearSwVoidMaterialInfo hides the material description.
	/// </summary>
	public void OnButtonClick(GameObject go)
	{
		if (go == exitButton)
		{
			ClearPassiveSkillDescription();
			gameObject.SetActive(false);

            // On exit, the intermission and customise screens refresh their item display if they
            // exist.
            if (InterMissionScript.GetInstance() != null)
                InterMissionScript.GetInstance().spawnMySwVoidInterMission();

            if (CustomizeUIScript.mInstance != null)
            {
                CustomizeUIScript.mInstance.RefreshSwVoidIcon();
            }
		}
		else if (go == upgradeButton)
		{
			ClearPassiveSkillDescription();
			// Upgrade, equip, resolve and the passive buttons all act on mLastCenterIcon, which is
			// null after Refresh until Update sees a centred icon.
			mLastCenterIcon.ClickUpgradeButton();
		}
		else if (go == equipButton)
		{
			ClearPassiveSkillDescription();
			// Toggles the equip state: pressing on the equipped icon (non-zero id) unequips it by
			// setting id 0; otherwise the centred icon is equipped, the previously equipped icon
			// loses its mark, and the selected index is recorded.
			if (mUserState.SwVoidIdInUsing == mLastCenterIcon.swVoidIdOfPlayer &&
				mUserState.SwVoidIdInUsing != 0)
			{
				mUserState.ChangeEquipedSwVoid(0);
				mLastCenterIcon.Equip(false);
			}
			else
			{
				mUserState.ChangeEquipedSwVoid(mLastCenterIcon.swVoidIdOfPlayer);
				// This reads SwVoidIdInUsing after ChangeEquipedSwVoid has already changed it.
				if (mIconEquipIndex != -1 && mUserState.SwVoidIdInUsing != 0)
					m_SwVoidIcons[mIconEquipIndex].Equip(false);
				
				mLastCenterIcon.Equip(true);
				mIconEquipIndex = mSelectedIndex;
			}
		}
		else if (go == resolveButton)
		{
			ClearPassiveSkillDescription();
			mLastCenterIcon.TryResolve();
		}
		else if (go == passiveSkillButtonOne)
		{
			// Both passive buttons share one description panel: if it is closed, this opens skill
			// 0; if it is open on skill 1, it switches to skill 0; if it is already on skill 0, it
			// closes.
			bool value = passiveSkillDescription.activeSelf;
			
			if (!value)
			{
				mLastCenterIcon.ShowPassiveDescription(0);
				passiveSkillButtonSelectedOne.gameObject.SetActive(true);
			}
			else
			{
				if (passiveSkillButtonSelectedTwo.gameObject.activeSelf)
				{
					mLastCenterIcon.ShowPassiveDescription(0);
					passiveSkillButtonSelectedOne.gameObject.SetActive(true);
					passiveSkillButtonSelectedTwo.gameObject.SetActive(false);
				}
				else
				{
					passiveSkillDescription.SetActive(!value);	
					passiveSkillButtonSelectedOne.gameObject.SetActive(false);
				}
			}
			
		}
		else if (go == passiveSkillButtonTwo)
		{
			bool value = passiveSkillDescription.activeSelf;
				
			if (!value)
			{
				mLastCenterIcon.ShowPassiveDescription(1);
				passiveSkillButtonSelectedTwo.gameObject.SetActive(true);
			}
			else
			{
				if (passiveSkillButtonSelectedOne.gameObject.activeSelf)
				{
					mLastCenterIcon.ShowPassiveDescription(1);
					passiveSkillButtonSelectedTwo.gameObject.SetActive(true);
					passiveSkillButtonSelectedOne.gameObject.SetActive(false);
				}
				else
				{
					passiveSkillDescription.SetActive(!value);	
					passiveSkillButtonSelectedTwo.gameObject.SetActive(false);
				}
			}
		}
		else if (go == addMaterialTestButton)
        {
			// Opens the Nothing page, sets the material-chest flag, then opens the Package page,
			// in that order.
			if(IapScript.mInstance != null)
            {
                IapScript.mInstance.OpenPage(IapScript.IapType.Nothing);
                IapScript.mInstance.IsGotoMaterialChest = true;
                IapScript.mInstance.OpenPage(IapScript.IapType.Package);
            }
			
            ClearPassiveSkillDescription();
        }
		else if(go == tabVoid)
		{
			// Focuses the equipped icon, or the first one, before rebuilding; Refresh calls Init
			// with isFirstTime false, so this index is kept.
			if (mIconEquipIndex == -1)
				SetFocusIndex(0);
			else
				SetFocusIndex(mIconEquipIndex);
			
			Refresh(ESwVoidMenuTabState.VOID_TAB);
			ClearPassiveSkillDescription();
		}
		else if(go == tabMake)
		{
			SetFocusIndex(0);
			Refresh(ESwVoidMenuTabState.MAKE_TAB);
			ClearPassiveSkillDescription();
		}
		else if(go == voidCountBack)
		{
			// Prices the slot numbered limit+1; a cost of 0 hides the dialog, and otherwise the
			// confirm button is shown only when mithril covers the cost.
			int costMithril = SwVoidDataManager.CostOfBuyNewSlot(mUserState.swvoidCountLimit+1);
			if(costMithril == 0)
			{
				upgradeSlotObject.SetActive(false);
			}
			else
			{
				upgradeSlotObject.SetActive(true);
				upgradeSlotCost.text = costMithril.ToString();
				if(mUserState.GetMithril() >= costMithril)
				{
					upgradeSlotNotEnoughMithril.SetActive(false);
					upgradeSlotComfirm.SetActive(true);
				}
				else
				{
					upgradeSlotComfirm.SetActive(false);
					upgradeSlotNotEnoughMithril.SetActive(true);
				}
			}
			ClearPassiveSkillDescription();
		}
		else if(go == upgradeSlotComfirm)
		{
			// The slot dialog stays open here; RefreshCountLimit is what hides upgradeSlotObject.
			SwVoidDataManager.SendAddSlotRequest();		
			ClearPassiveSkillDescription();
		}
		else if(go == upgradeSlotCancle)
		{
			upgradeSlotObject.SetActive(false);
			ClearPassiveSkillDescription();
		}
		else if(go == MaterialChestOkButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			MaterialChestObj.SetActive(false);
			ClearPassiveSkillDescription();
		}
		else if(go == ShowAllMaterialButton || go == AllMaterialCloseButton)
		{
			// The show and close buttons flip the same flag, so close behaves like a second press
			// of show.
			mIsAllMaterialVisible = !mIsAllMaterialVisible;
			if(mIsAllMaterialVisible)
			{
				ShowAllBackground.spriteName = "btn_color_u";
				ShowAllMaterialPage();
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			}	
			else
			{
				ShowAllBackground.spriteName = "itemother";
				AllMaterialListObj.SetActive(false);
				// Re-evaluated on close because AddMaterialToShow clears the new flag of each
				// material it lists.
				AllMaterialNewTag.gameObject.SetActive(SwVoidDataManager.HasNewMaterial());
				AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
			}
		}

		ClearSwVoidMaterialInfo();
	}

	/// <summary>
	/// Destroys every icon, resets the list's position and the clip range X so the scrolled offset
	/// is undone, rebuilds with Init(false) and arranges the icons once right away.
	/// </summary>
	public void Refresh(ESwVoidMenuTabState tabState)
	{		
		foreach (SwVoidIconScript temp in m_SwVoidIcons)
		{
			// DestroyImmediate removes the old icons at once, so they are no longer children of
			// the list when Init recenters it; Destroy would leave them until the end of the
			// frame.
			DestroyImmediate(temp.gameObject);
		}
		m_SwVoidIcons.Clear();
		mLastCenterIcon = null;
		
		swVoidIconList.transform.localPosition = new Vector3(0, 40, 0);
		Vector4 panelSize = new Vector4();
		panelSize = swVoidIconList.GetComponent<UIPanel>().clipRange;
		panelSize.x = 0;
		swVoidIconList.GetComponent<UIPanel>().clipRange = panelSize;
		
		Init(false, tabState);	
		ArrangeIcons();
	}	
	
	public void SetNeedUpdate()
	{
		needUpdate = true;
	}
	public void DragFinished()
	{
		needUpdate = false;
	}
	
	public void SetFocusIndex(int newIndex)
	{
		mSelectedIndex = newIndex;
	}
	
	/// <summary>
	/// Sets each icon's scale and alpha from its world X. For example, with XLeft 0, XLeftMiddle
	/// 100 and XMiddle 200, an icon at 150 falls in the second band with t 0.5, giving size 0.925
	/// and alpha 0.75.
	/// </summary>
	public void ArrangeIcons()
	{
		for (int i = 0; i < m_SwVoidIcons.Count; i++)
		{						
			float currentX = m_SwVoidIcons[i].transform.position.x;
			
			
			float minX = 0;
			float maxX = 0;
			float minSize = 1;
			float maxSize = 1;
			float minAlpha = 1;
			float maxAlpha = 1;
			bool controlFlip = false;
			
			if (XLeft <= currentX && currentX <= XLeftMiddle)
			{
				minX = XLeft;
				maxX = XLeftMiddle;
				minSize = 0.7f; maxSize = 0.85f;
				minAlpha = 0.3f; maxAlpha = 0.5f;
			}
			else if(XLeftMiddle < currentX && currentX <= XMiddle)
			{
				minX = XLeftMiddle;
				maxX = XMiddle;
				minSize = 0.85f; maxSize = 1;
				minAlpha = 0.5f; maxAlpha = 1;
			}
			else if(XMiddle < currentX && currentX <= XRightMiddle)
			{
				minX = XMiddle;
				maxX = XRightMiddle;
				minSize = 0.85f; maxSize = 1;
				// On the right side t is flipped to 1 - t, so the size shrinks moving away from
				// the middle: with XMiddle 200 and XRightMiddle 300, an icon at 250 also gets
				// 0.925.
				controlFlip = true;
				minAlpha = 0.5f; maxAlpha = 1;
			}
			else if(XRightMiddle < currentX && currentX <= XRight)
			{
				minX = XRightMiddle;
				maxX = XRight;
				minSize = 0.7f; maxSize = 0.85f;
				controlFlip = true;
				minAlpha = 0.3f; maxAlpha = 0.5f;
			}
			else
			{
				// Outside XLeft..XRight, t is 0 (and maxX is currentX+1 so the divisor is not
				// zero), giving the minimum size 0.7 and alpha 0.3.
				minX = currentX;
				maxX = currentX + 1;
				minSize = 0.7f; maxSize = 0.7f;
				minAlpha = 0.3f; maxAlpha = 0.3f;
			}
			
			float lerpValue = !controlFlip ? (currentX - minX) / (maxX - minX) 
				: 1 - (currentX - minX) / (maxX - minX);
			float mSize = Mathf.Lerp(minSize, maxSize, lerpValue);
			float mAlpha = Mathf.Lerp(minAlpha, maxAlpha, lerpValue);

			
			m_SwVoidIcons[i].transform.localScale = Vector3.one * mSize;
			m_SwVoidIcons[i].SetAlpha(mAlpha);
		}
	}
	
	/// <summary>
	/// Hides both highlight sprites and the shared description panel.
	/// </summary>
	public void ClearPassiveSkillDescription()
	{
		passiveSkillButtonSelectedTwo.gameObject.SetActive(false);
		passiveSkillButtonSelectedOne.gameObject.SetActive(false);
		passiveSkillDescription.SetActive(false);		
	}
	
	/// <summary>
	/// With no internet, a confirm message is shown and nothing is sent. The first-boss materials
	/// request is chosen when they have not been received yet and the unlocked stage id is at least
	/// 1, unless skipAddFirst is set. NetworkManager is used when connected to the server,
	/// otherwise WWWManager. An unregistered user gets NotRegistedMessage instead of a request.
	/// </summary>
	public static void GetSwVoidDataFromServer(bool skipAddFirst)
	{
		if (GameApp.GetInstance().IsConnectedToInternet())
		{
			UserState userState = GameApp.GetInstance().GetUserState();
			
			bool getIdFirstBossMaterials = false;
			if (!userState.GetHasGetFirstBossVoidMaterials() &&
				userState.GetNormalMissionState().GetUnlockedStageId() >= 1)
			{
				getIdFirstBossMaterials = true;
			}
			
			if (skipAddFirst)
				getIdFirstBossMaterials = false;
			
			
			if (userState.HasLoginOnline())
			{
				if (GameApp.GetInstance().IsConnectedToServer())
				{
					if (getIdFirstBossMaterials)
					{
						SwVoidFirstBossStaticMaterialsRequest request = new SwVoidFirstBossStaticMaterialsRequest();
						GameApp.GetInstance().GetNetworkManager().SendRequest(request);
					}
					else
					{
						SwVoidGetDataRequest request = new SwVoidGetDataRequest();
						GameApp.GetInstance().GetNetworkManager().SendRequest(request);
					}
				}
				else
				{
					if (getIdFirstBossMaterials)
					{
						SwVoidGetFirstBossStaticMaterialsWWWRequest request = new SwVoidGetFirstBossStaticMaterialsWWWRequest();
						GameApp.GetInstance().GetWWWManager().SendRequest(request);						
					}
					else
					{
						SwVoidGetDataWWWRequest request = new SwVoidGetDataWWWRequest();
						GameApp.GetInstance().GetWWWManager().SendRequest(request);						
					}
				}
				// Fires after either request is sent, for both transports.
				TutorialManager.GetInstance().Trigger(TutorialTriggerType.VOID_COMPOSE);
			}
			else		
			{
				SwVoidOnlineProcess.NotRegistedMessage();					
			}			

		}
		else
		{
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_6"));
		}
	}
	
	/// <summary>
	/// While this overlay is active, Update skips all icon handling.
	/// </summary>
	public void WaitOnlineInfo()
	{
		OnlineWait.SetActive(true);
	}
	public void ReceiveOnlineInfo()
	{
		OnlineWait.SetActive(false);
	}
	/// <summary>
	/// Forwards the result to whichever icon is centred when the response arrives.
	/// </summary>
	public void ReceiveUpgradeInfo(short[] upgradeValue)
	{
		mLastCenterIcon.ShowUpgradeInfo(upgradeValue);	
	}
	
	public void ReceiveConfirmUpgrade(SwVoidResponseData newSwVoidInfo)
	{
		mLastCenterIcon.ReceiveConfirmUpgrade();
	}
	
	public void ReceiveResolveInfo(int swVoidId)
	{
		mLastCenterIcon.receiveResolveInfo();
		// After the resolve, no icon is counted as equipped.
		mIconEquipIndex = -1;
	}
	
	public SwVoidIconScript GetLastCenterIcon()
	{	
		return mLastCenterIcon;
	}
	
	public void ResetSwVoidSaveDateInEachIcon()
	{
		foreach (SwVoidIconScript temp in m_SwVoidIcons)
		{
			temp.ResetSwVoidSaveData();
			temp.CheckEquipState();
		}
		
		AllMaterialCount.text = SwVoidDataManager.CalcAllMaterialCount().ToString();
		AllMaterialNewTag.gameObject.SetActive(SwVoidDataManager.HasNewMaterial());
	}

	/// <summary>
	/// Clears the previous slot's selection state before recording the new one, then fills the
	/// shared description panel from the material id; any later menu button click hides it again.
	/// </summary>
	public void ShowSwVoidMaterialInfo(short materialId, SwVoidMaterialInfo info)
	{
		ClearPassiveSkillDescription();
		if(lastSwVoidMaterialInfo != null)
		{
			lastSwVoidMaterialInfo.isShowInfo = false;
			lastSwVoidMaterialInfo.selected.SetActive(false);
		}
		
		lastSwVoidMaterialInfo = info;
		
		materialDescription.SetActive(true);

		Debug.Log(materialId);

		materialName.text = SwVoidDataManager.GetMaterialName(materialId);
		materialIcon.spriteName = SwVoidDataManager.GetMaterialIconName(materialId);
		materialDes.text = SwVoidDataManager.GetMaterialDes(materialId);
	}

	/// <summary>
	/// The all-material view only swaps the selection and the text; the list panel's visibility is
	/// left unchanged.
	/// </summary>
	public void ShowSwVoidMaterialInfoInAllMaterial(short materialId, SwVoidMaterialInfo info)
	{
		ClearSwVoidMaterialInfoInAllMaterial();
		if(lastSelectedInAllMaterial != null)
		{
			lastSelectedInAllMaterial.isShowInfo = false;
			lastSelectedInAllMaterial.selected.SetActive(false);
		}
				
		lastSelectedInAllMaterial = info;
		
		materialNameInAllMaterial.text = SwVoidDataManager.GetMaterialName(materialId);
		materialDesInAllMaterial.text = SwVoidDataManager.GetMaterialDes(materialId);
	}

	public void ClearSwVoidMaterialInfo()
	{
		if(lastSwVoidMaterialInfo != null)
		{
			lastSwVoidMaterialInfo.isShowInfo = false;
			lastSwVoidMaterialInfo.selected.SetActive(false);
		}
		
		materialDescription.SetActive(false);
	}

	public void ClearSwVoidMaterialInfoInAllMaterial()
	{
		if(lastSelectedInAllMaterial != null)
		{
			lastSelectedInAllMaterial.isShowInfo = false;
			lastSelectedInAllMaterial.selected.SetActive(false);
		}
	}

	/// <summary>
	/// Equips the icon at the selected index, clears the mark on the previously equipped icon, and
	/// records the new equip index; an index past the list's end does nothing.
	/// </summary>
	public void AutoEquipNewVoid()
	{
		if (mSelectedIndex >= m_SwVoidIcons.Count)
			return;
		SwVoidIconScript temp = m_SwVoidIcons[mSelectedIndex];
		
		mUserState.ChangeEquipedSwVoid(temp.swVoidIdOfPlayer);
		if (mIconEquipIndex != -1 && mUserState.SwVoidIdInUsing != 0)
		{
			m_SwVoidIcons[mIconEquipIndex].Equip(false);
		}
		temp.Equip(true);
		mIconEquipIndex = mSelectedIndex;
	}
	
	/// <summary>
	/// Refreshs the count limit.
	/// </summary>
	public void RefreshCountLimit()
	{
		// Same label logic as the end of Init, and it also closes the slot-purchase dialog.
		if (mMenuState == ESwVoidMenuTabState.MAKE_TAB)
		{
			voidCount.text = string.Empty;
			voidCountBack.gameObject.SetActive(false);
		}
		else
		{
			voidCount.text = templateCount.ToString() + "/" + mUserState.swvoidCountLimit;
			voidCountBack.gameObject.SetActive(true);
		}
		upgradeSlotObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows the reward info.
	/// </summary>
	public void ShowRewardInfo(Dictionary<short , short> materialList)
	{
		// Each call first destroys the previous reward entries, then adds one entry per material
		// id and count pair, repositions the grid, and sets a clip centre that is the negative of
		// the panel offset set here.
		MaterialChestObj.SetActive(true);
		MaterialPanel.transform.localPosition = new Vector3(-300, 100, 0);
		
		if( materialChestInfo != null )
		{
			foreach ( UIDailyRewardInfo it in materialChestInfo )
			{
				it.gameObject.SetActive(false);
				DestroyImmediate(it.gameObject);
			}
		}
		materialChestInfo = new List<UIDailyRewardInfo>();
		
		foreach (KeyValuePair<short, short> TempDataKeyValuePair in materialList)
		{
			GameObject TempInstance =  (GameObject)GameObject.Instantiate( MaterialTemplate ) as GameObject;				
			TempInstance.SetActive(true);
			TempInstance.transform.parent = MaterialPanel.transform;
			TempInstance.transform.localPosition = Vector3.zero;
			TempInstance.transform.localRotation = Quaternion.identity;
			TempInstance.transform.localScale = Vector3.one;
			
			UIDailyRewardInfo info = TempInstance.GetComponent<UIDailyRewardInfo>();
			info.Init(3, TempDataKeyValuePair.Key, TempDataKeyValuePair.Value );
			materialChestInfo.Add( info );
		}

		MaterialPanel.GetComponent<UIGrid>().Reposition();
		MaterialPanel.GetComponent<UIPanel>().clipRange = new Vector4(300, -100, 750, 350);
	}
	
	/// <summary>
	/// Shows the all material page.
	/// </summary>
	private void ShowAllMaterialPage()
	{
		// Empties the grid and rebuilds twenty entries in a fixed order, ids n, 200+n, 100+n and
		// 300+n for n from 1 to 5, then repositions the grid.
		AllMaterialListObj.SetActive(true);
	
		materialNameInAllMaterial.text = string.Empty;
		materialDesInAllMaterial.text = string.Empty;
		// DestroyImmediate drops childCount at once; with Destroy the count would not change
		// inside this loop and it would never end.
		while(AllMaterialList.transform.childCount != 0)
		{
			DestroyImmediate(AllMaterialList.transform.GetChild(0).gameObject);
		}
		
		UserState userState = GameApp.GetInstance().GetUserState();
		
		AddMaterialToShow(1, userState.GetMaterialNumber(1), userState.GetMaterialIsNew(1));
		AddMaterialToShow(201, userState.GetMaterialNumber(201), userState.GetMaterialIsNew(201));
		AddMaterialToShow(101, userState.GetMaterialNumber(101), userState.GetMaterialIsNew(101));
		AddMaterialToShow(301, userState.GetMaterialNumber(301), userState.GetMaterialIsNew(301));
		
		AddMaterialToShow(2, userState.GetMaterialNumber(2), userState.GetMaterialIsNew(2));
		AddMaterialToShow(202, userState.GetMaterialNumber(202), userState.GetMaterialIsNew(202));
		AddMaterialToShow(102, userState.GetMaterialNumber(102), userState.GetMaterialIsNew(102));
		AddMaterialToShow(302, userState.GetMaterialNumber(302), userState.GetMaterialIsNew(302));
		
		AddMaterialToShow(3, userState.GetMaterialNumber(3), userState.GetMaterialIsNew(3));
		AddMaterialToShow(203, userState.GetMaterialNumber(203), userState.GetMaterialIsNew(203));
		AddMaterialToShow(103, userState.GetMaterialNumber(103), userState.GetMaterialIsNew(103));
		AddMaterialToShow(303, userState.GetMaterialNumber(303), userState.GetMaterialIsNew(303));
		
		AddMaterialToShow(4, userState.GetMaterialNumber(4), userState.GetMaterialIsNew(4));
		AddMaterialToShow(204, userState.GetMaterialNumber(204), userState.GetMaterialIsNew(204));
		AddMaterialToShow(104, userState.GetMaterialNumber(104), userState.GetMaterialIsNew(104));
		AddMaterialToShow(304, userState.GetMaterialNumber(304), userState.GetMaterialIsNew(304));
		
		AddMaterialToShow(5, userState.GetMaterialNumber(5), userState.GetMaterialIsNew(5));
		AddMaterialToShow(205, userState.GetMaterialNumber(205), userState.GetMaterialIsNew(205));
		AddMaterialToShow(105, userState.GetMaterialNumber(105), userState.GetMaterialIsNew(105));
		AddMaterialToShow(305, userState.GetMaterialNumber(305), userState.GetMaterialIsNew(305));

		AllMaterialList.Reposition();
	}
	
	/// <summary>
	/// Adds the material to show.
	/// </summary>
	private void AddMaterialToShow(short id, short amount, bool isNew)
	{
		// Clones the item template under the grid and fills in the amount, icon, rarity and id; a
		// material flagged as new gets its tag shown and the flag cleared in the user state, so it
		// appears as new only once.
		GameObject Container = (GameObject)GameObject.Instantiate( AllMaterialItemTemplate ) as GameObject;
		Container.transform.parent = AllMaterialList.transform;
		Container.transform.localPosition = new Vector3(0, 0, -2);
		Container.transform.localRotation = Quaternion.identity;
		Container.transform.localScale = Vector3.one;
		Container.SetActive(true);
		
		SwVoidMaterialInfo item = Container.GetComponent<SwVoidMaterialInfo>();
		item.info.text = amount.ToString();

		item.Icon.spriteName = SwVoidDataManager.GetMaterialIconName(id);
		item.Rarity.spriteName = SwVoidDataManager.GetMaterialRarityName(id);
		item.materialId = id;

		if(isNew)
		{
			// The template may have no new tag, so it is null-checked before use.
			if(item.newTag != null)
				item.newTag.gameObject.SetActive(true);
			
			GameApp.GetInstance().GetUserState().SetMaterialIsNew(id, false);
		}
	}
}
