/*
 * Runs the daily bonus panel with three tabbed pages: an announcement, a strip of login-day
 * rewards and a list of daily quests. Tab clicks go through ChangePage, which refuses
 * non-announcement pages to unregistered users, dims the old tab, lights the new one and rebuilds
 * that page from DailyBonusManager data. While the login page is shown, Update rescales and fades
 * the reward icons by screen position. Every 0.15 seconds it also moves the selection highlight to
 * whichever icon UICenterOnChild has centred. A reward info popup is filled from one reward or a
 * list and emptied again when closed, and the static mInstance lets child rows call back into the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDailyBonus : MonoBehaviour
{
	public enum EDailyBonusState
	{
		NONE,
		ANNOUNCEMENT,
		LOGIN,
		QUEST
	}
	
	/// <summary>
	/// Set in Awake; UIDailyLoginReward and UIDailyQuestInfo reach the panel through it, so it
	/// refers to the most recently woken panel.
	/// </summary>
	public static 				UIDailyBonus 	mInstance;
	
	public 						GameObject 		tabAnnouncement;
	public 						GameObject 		tabLogin;
	public 						GameObject 		tabQuest;
	public 						GameObject 		exit;
	public						GameObject		questFinalReward;
	
	public						UISprite		tabIconAnnouncement;
	public						UISprite		tabIconLogin;
	public						UISprite		tabIconQuest;
	
	public						UISprite		tabBkAnnouncement;
	public						UISprite		tabBkLogin;
	public						UISprite		tabBkQuest;
	
	public						UISprite		tabSelectedAnnouncement;
	public						UISprite		tabSelectedLogin;
	public						UISprite		tabSelectedQuest;
	
	public 						GameObject 		pageAnnouncement;
	public 						GameObject 		pageLogin;
	public 						GameObject 		pageQuest;
	
	/// <summary>
	/// Cloned 30 times for the login strip; the clones are spaced loginTemplateSpace apart along
	/// local x.
	/// </summary>
	public 						GameObject 		loginTemplate;
	public 						GameObject 		dragPanel;
	public 						float 			loginTemplateSpace;
	
	/// <summary>
	/// Five scene markers whose world x positions, cached in Start, bound the four scaling bands
	/// used by ArrangeIcons; a band can only match if the markers lie in order from left to right.
	/// </summary>
	public 						GameObject 		PointLeft;
	public 						GameObject 		PointLeftMiddle;
	public 						GameObject 		PointMiddle;
	public 						GameObject 		PointRightMiddle;
	public 						GameObject 		PointRight;
	
	public						GameObject		rewardInfoObj;
	public						GameObject		rewardInfoTemplate;
	
	public						GameObject		rewardInfoButton;
	public						GameObject		rewardInfoPanel;
	
	public						GameObject		questTemplate;
	public						GameObject		questList;
	
	public						UILabel			announcementLabel;
	
	[HideInInspector]
	public		List<UIDailyQuestInfo>		m_DailyQuestInfoList	=	new List<UIDailyQuestInfo>();
	
	[HideInInspector]
	public		List<UIDailyLoginReward>	m_DailyLoginRewards		=	new List<UIDailyLoginReward>();
	
	[HideInInspector]
	public		List<UIDailyRewardInfo>		m_DailyRewardInfo		=	new List<UIDailyRewardInfo>();
	
	/// <summary>
	/// Taken from dragPanel on the first login page build; both that build and Update read
	/// centeredObject from it.
	/// </summary>
	protected	UICenterOnChild				mCenterOnChild;			
	/// <summary>
	/// Zero-based index of the focused login day: login days minus one when the strip is built,
	/// then the index of each newly centred icon.
	/// </summary>
	private 	int 						mSelectedIndex			=	0;
	
	/// <summary>
	/// Stays zero until the login strip is built, so it also marks whether RefreshLoginPageList has
	/// done its one-time build.
	/// </summary>
	private 	int 						templateCount;
	
	/// <summary>
	/// Starts at NONE, the enum's first value, so the first ChangePage call from Awake is not
	/// stopped by the same-state check.
	/// </summary>
	private 	EDailyBonusState 			mUIState;
	
	protected  	float 						XLeft;
	protected 	float 						XLeftMiddle;
	protected 	float 						XMiddle;
	protected 	float 						XRightMiddle;
	protected 	float 						XRight;
	
	/// <summary>
	/// Time of the last centred-icon check, compared against mCheckCenterChildTime to space the
	/// checks out.
	/// </summary>
	private		float						mLastCheckTime;
	/// <summary>
	/// The icon that currently shows its selection background; null until Update first sees a
	/// centred icon.
	/// </summary>
	private 	UIDailyLoginReward 			mLastCenterIcon;
	
	/// <summary>
	/// Tint for the icon and background of unselected tabs; FULL_COLOR marks the selected tab.
	/// </summary>
	private		Color 						ALPHA_COLOR 			=	new Color(1, 1, 1, 0.5f);
	private		Color 						FULL_COLOR 				=	new Color(1, 1, 1, 1);
	
	/// <summary>
	/// True while the login icons need rescaling: set when an icon is pressed and cleared when
	/// UICenterOnChild reports that centring has finished.
	/// </summary>
	bool 									needUpdate				=	true;
	
	private		float						mCheckCenterChildTime	=	0.15f;
	
	/// <summary>
	/// All six buttons share OnButtonClick, which tells them apart by the clicked object.
	/// ChangePage runs here, before Start caches the marker positions; ArrangeIcons needs those
	/// positions, but it only runs from Update.
	/// </summary>
	void Awake()
	{
		mInstance														=	this;
		
		UIEventListener.Get(tabAnnouncement).onClick					+=	OnButtonClick;
		UIEventListener.Get(tabLogin).onClick							+=	OnButtonClick;
		UIEventListener.Get(tabQuest).onClick							+=	OnButtonClick;
		UIEventListener.Get(exit).onClick								+=	OnButtonClick;
		UIEventListener.Get(rewardInfoButton).onClick					+=	OnButtonClick;
		UIEventListener.Get(questFinalReward).onClick					+=	OnButtonClick;
		
		ChangePage(EDailyBonusState.ANNOUNCEMENT);
		
		Init();
	}

	void Init()
	{
		
	}
	
	void Update()
	{
		// Only the login page has per-frame work.
		if(mUIState == EDailyBonusState.LOGIN)
		{
			// Rescales every frame from an icon press until the centring motion finishes.
			if(needUpdate)
			{
				ArrangeIcons();
			}
			
			// Checks the centred object at most once every 0.15 seconds rather than every frame.
			if(Time.time - mLastCheckTime > mCheckCenterChildTime)
			{
				mLastCheckTime														=	Time.time;
				
				if(mCenterOnChild.centeredObject != null)
				{
					UIDailyLoginReward centeredIcon									=	mCenterOnChild.centeredObject.GetComponent<UIDailyLoginReward>();
					
					// Only a change of centred icon plays the drag sound and moves the highlight;
					// finding the same icon on later checks does nothing.
					if(centeredIcon != null && centeredIcon != mLastCenterIcon)
					{
						AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_DRAG);
						
						if(mLastCenterIcon != null)
						{
							mLastCenterIcon.UnSelect();
						}
						mLastCenterIcon												=	centeredIcon;
						mLastCenterIcon.Select();
						
						mSelectedIndex												=	centeredIcon.mIndex;
					}
				}
			}
		}
	}

	void Start () 
	{
		// Caches the marker x positions once; if the markers move later, ArrangeIcons keeps using
		// these values.
		XLeft																=	PointLeft.transform.position.x;
		XLeftMiddle															=	PointLeftMiddle.transform.position.x;
		XMiddle																=	PointMiddle.transform.position.x;
		XRightMiddle														=	PointRightMiddle.transform.position.x;
		XRight																=	PointRight.transform.position.x;
	}
	
	public 		void 							ChangePage(EDailyBonusState state)
	{
		// Switching to the state already shown does nothing.
		if(state == mUIState)
			return;
		
		// Pages other than the announcement need the registration check to pass; otherwise a
		// confirm message is shown and the state stays as it was, so the tab never lights.
		if (GameApp.GetInstance().GetUserState().DontMindIfRegisted() || state == EDailyBonusState.ANNOUNCEMENT){} 
		else
		{
			UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_QIANDAO_NOREG"));
			return;
		}
		
		// Turns off the page being left: it hides the page and its selection mark and tints its
		// icon and background to half alpha. NONE matches no case, so the first call skips this.
		switch(mUIState)
		{
			case EDailyBonusState.ANNOUNCEMENT:
			pageAnnouncement.SetActive(false);
			tabIconAnnouncement.color											=	ALPHA_COLOR;
			tabSelectedAnnouncement.gameObject.SetActive(false);
			tabBkAnnouncement.color												=	ALPHA_COLOR;
			break;
			
			case EDailyBonusState.LOGIN:
			pageLogin.SetActive(false);
			tabIconLogin.color													=	ALPHA_COLOR;
			tabSelectedLogin.gameObject.SetActive(false);
			tabBkLogin.color													=	ALPHA_COLOR;
			break;
			
			case EDailyBonusState.QUEST:
			pageQuest.SetActive(false);
			tabIconQuest.color													=	ALPHA_COLOR;
			tabSelectedQuest.gameObject.SetActive(false);
			tabBkQuest.color													=	ALPHA_COLOR;
			break;
		}
		
		mUIState = state;
		
		// Turns on the new page and rebuilds its content through the matching Show method.
		switch(mUIState)
		{
			case EDailyBonusState.ANNOUNCEMENT:
			pageAnnouncement.SetActive(true);
			tabIconAnnouncement.color											=	FULL_COLOR;
			tabSelectedAnnouncement.gameObject.SetActive(true);
			ShowAnnouncementPage();
			tabBkAnnouncement.color												=	FULL_COLOR;
			break;
			
			case EDailyBonusState.LOGIN:
			pageLogin.SetActive(true);
			tabIconLogin.color													=	FULL_COLOR;
			tabSelectedLogin.gameObject.SetActive(true);
			ShowLoginPage();
			tabBkLogin.color													=	FULL_COLOR;
			break;
			
			case EDailyBonusState.QUEST:
			pageQuest.SetActive(true);
			tabIconQuest.color													=	FULL_COLOR;
			tabSelectedQuest.gameObject.SetActive(true);
			ShowQuestPage();
			tabBkQuest.color													=	FULL_COLOR;
			break;
		}
	}
	
	public 		void 							OnButtonClick(GameObject go)
	{
		// A tab only acts when its page is not already shown; a click on the current tab falls
		// through every branch and does nothing.
		if(mUIState != EDailyBonusState.ANNOUNCEMENT && go == tabAnnouncement)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			ChangePage(EDailyBonusState.ANNOUNCEMENT);
		}
		else if(mUIState != EDailyBonusState.LOGIN && go == tabLogin)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			ChangePage(EDailyBonusState.LOGIN);
		}
		else if(mUIState != EDailyBonusState.QUEST && go == tabQuest)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			ChangePage(EDailyBonusState.QUEST);
		}
		else if(go == exit)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);

			if(LobbyScript.mInstance != null)
			{
				// The lobby's DailyBonusAlpha stays enabled while the login reward is unclaimed or
				// an announcement is unread; RefreshAnnouncement clears the unread flag.
				if(!DailyBonusManager.GetInstance().GetHasRecievedReward() || DailyBonusManager.GetInstance().HasNewAnnouncement)
				{
					LobbyScript.mInstance.DailyBonusAlpha.enabled=true;
				}
				else
				{
					LobbyScript.mInstance.DailyBonusAlpha.enabled=false;
				}
			}
			
			// Closing only deactivates the panel, so mUIState and the built rows are kept for the
			// next time it is shown.
			gameObject.SetActive(false);
		}
		else if(go == rewardInfoButton)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			// The reward info button closes the popup.
			HideRewardInfo();
		}
		else if(go == questFinalReward)
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			// This button is only visible when every quest is done; it asks the server for the
			// final reward.
			SendGetDailyQuestRewardRequest();
		}
	}
	
	public void 							ShowLoginPage()
	{
		// Can also be called without ChangePage, so it activates the page itself before
		// refreshing.
		pageLogin.SetActive(true);
		
		RefreshLoginPageList();
	}
	
	public void 							ShowQuestPage()
	{
		pageQuest.SetActive(true);
		
		RefreshQuestPageList();
	}
	
	public void 							ShowAnnouncementPage()
	{
		pageAnnouncement.SetActive(true);
		
		RefreshAnnouncement();
	}
	
	public 		void 						RefreshQuestPageList()
	{
		// Rebuilds the quest rows from scratch on every call; the old rows are destroyed
		// immediately rather than at the end of the frame, before the new ones are added under
		// questList.
		for(int i = 0; i < m_DailyQuestInfoList.Count; i++)
		{
			DestroyImmediate(m_DailyQuestInfoList[i].gameObject);
		}
		
		bool 								allFinished				=	true;
		
		m_DailyQuestInfoList											=	new List<UIDailyQuestInfo>();
		
		// With no quest list the page is left empty, and questFinalReward keeps whatever
		// visibility it already had.
		if(DailyBonusManager.GetInstance().GetQuestList() == null)
		{
			return;
		}
		
		for(int i = 0; i < DailyBonusManager.GetInstance().GetQuestList().Count; i++)
		{
			GameObject 						newObj					=	Instantiate(questTemplate) as GameObject;
			newObj.SetActive(true);
			
			newObj.transform.parent 										=	questList.transform;
			// Rows stack downward 70 units apart: row 0 sits at y 0 and row 2 at y -140.
			newObj.transform.localPosition 									=	new Vector3(0, i * -70 , 0);
			newObj.transform.localRotation									=	Quaternion.identity;
			newObj.transform.localScale										=	Vector3.one;
			
			UIDailyQuestInfo				questInfo				=	newObj.GetComponent<UIDailyQuestInfo>();
			questInfo.Init(DailyBonusManager.GetInstance().GetQuestList()[i]);
			
			m_DailyQuestInfoList.Add(questInfo);
			
			// A single unfinished quest hides the final reward; an empty list leaves allFinished
			// true, so the button shows.
			if(DailyBonusManager.GetInstance().GetQuestList()[i].hasDone == 0)
			{
				allFinished							=	false;
			}
		}
		
		if(allFinished)
		{
			questFinalReward.SetActive(true);
		}
		else
		{
			questFinalReward.SetActive(false);
		}
	}
	
	public 		void 						RefreshLoginPageList()
	{
		// Builds the 30-day strip only once per panel, and later calls change nothing; a day
		// claimed later is marked through ShowLoginRewardReceived.
		if(templateCount == 0)
		{
			// Login days count from 1, so 5 login days focus index 4.
			mSelectedIndex															=	DailyBonusManager.GetInstance().GetLoginDays()-1;
			
			mCenterOnChild															=	dragPanel.GetComponent<UICenterOnChild>();
			// UICenterOnChild calls DragFinished when centring ends, which stops the per-frame
			// rescale.
			mCenterOnChild.onFinished												=	DragFinished;
			
			templateCount															=	30;
			for(int i = 0; i < templateCount; i++)
			{
				GameObject 		loginReward											=	Instantiate(loginTemplate) as GameObject;
				loginReward.SetActive(true);
				
				loginReward.transform.parent 										=	dragPanel.transform;
				
				// Places the focused day at local x 0: with index 4 and a spacing of 100, day 0
				// sits at -400 and day 6 at 200.
				loginReward.transform.localPosition 								=	new Vector3((i - mSelectedIndex) * loginTemplateSpace, 0 , 0);
				loginReward.transform.localRotation									=	Quaternion.identity;
				loginReward.transform.localScale									=	Vector3.one;
				
				UIDailyLoginReward		dailyLoginReward							=	loginReward.GetComponent<UIDailyLoginReward>();
				// Init stores the index and lets DailyBonusManager fill the entry for that day.
				dailyLoginReward.Init(i);
				
				m_DailyLoginRewards.Add(dailyLoginReward);
			}
			
			// Recenter makes the panel pick a centred child, which is read right after and
			// highlighted. mLastCenterIcon is still null, so the next Update check also treats
			// this child as newly centred and plays the drag sound.
			mCenterOnChild.Recenter();
			
			UIDailyLoginReward		focusedObject									=	mCenterOnChild.centeredObject.GetComponent<UIDailyLoginReward>();
			focusedObject.Select();
		}
	}
	
	public 		void 						RefreshAnnouncement()
	{
		announcementLabel.text													=	DailyBonusManager.GetInstance().GetAnnouncement();
		
		// Viewing the page marks the announcement as read; the exit button reads this flag for the
		// lobby highlight.
		DailyBonusManager.GetInstance().HasNewAnnouncement						=	false;
	}
	
	/// <summary>
	/// Each icon's world x picks one of four bands between the markers, and scale and alpha are
	/// interpolated within that band. On the left side they rise from 0.7 and 0.3 at XLeft to 1.0
	/// and 1.0 at XMiddle; the right side mirrors this, so XRight gives 0.7 and 0.3 again.
	/// </summary>
	public void 							ArrangeIcons()
	{
		for(int i = 0; i < m_DailyLoginRewards.Count; i++)
		{
			float 		currentX										=	m_DailyLoginRewards[i].transform.position.x;
			
			float 		xFrom											=	0;
			float 		xTo												=	0;
			
			float 		scaleFrom										=	1.0f;
			float 		scaleTo											=	1.0f;
			
			float 		alphaFrom										=	1.0f;
			float		alphaTo											=	1.0f;
			
			bool		mirror											=	false;
			
			if(XLeft <= currentX && currentX <= XLeftMiddle)
			{
				xFrom													=	XLeft;
				xTo														=	XLeftMiddle;
				
				scaleFrom												=	0.7f;
				scaleTo													=	0.85f;
				
				alphaFrom												=	0.3f;
				alphaTo													=	0.5f;
			}
			else if(XLeftMiddle < currentX && currentX <= XMiddle)
			{
				xFrom													=	XLeftMiddle;
				xTo														=	XMiddle;
				
				scaleFrom												=	0.85f;
				scaleTo													=	1.0f;
				
				alphaFrom												=	0.5f;
				alphaTo													=	1.0f;
			}
			else if(XMiddle < currentX && currentX <= XRightMiddle)
			{
				xFrom													=	XMiddle;
				xTo														=	XRightMiddle;
				
				scaleFrom												=	0.85f;
				scaleTo													=	1.0f;
				
				mirror													=	true;
				alphaFrom												=	0.5f;
				alphaTo													=	1.0f;
			}
			else if(XRightMiddle < currentX && currentX <= XRight)
			{
				xFrom													=	XRightMiddle;
				xTo														=	XRight;
				
				scaleFrom												=	0.7f;
				scaleTo													=	0.85f;
				
				mirror													=	true;
				alphaFrom												=	0.3f;
				alphaTo													=	0.5f;
			}
			else
			{
				// Outside every band xFrom equals currentX, so percent is 0 and the icon gets the
				// fixed 0.7 scale and 0.3 alpha; the +1 keeps the divisor from being zero.
				xFrom													=	currentX;
				xTo 													=	currentX + 1.0f;
				
				scaleFrom												=	0.7f;
				scaleTo													=	0.7f;
				
				alphaFrom												=	0.3f;
				alphaTo													=	0.3f;
			}
			
			// Mirrored bands invert the fraction so the values shrink moving right. For example,
			// an icon halfway from XLeftMiddle to XMiddle gets percent 0.5, scale 0.925 and alpha
			// 0.75, and an icon halfway from XMiddle to XRightMiddle gets the same values.
			float 		percent											=	(!mirror)?((currentX - xFrom)/(xTo - xFrom)):(1.0f - ((currentX - xFrom)/(xTo - xFrom)));
			
			float 		scale 											=	Mathf.Lerp(scaleFrom, scaleTo, percent);
			float 		alpha 											=	Mathf.Lerp(alphaFrom, alphaTo, percent);

			m_DailyLoginRewards[i].transform.localScale						=	Vector3.one * scale;
			
			m_DailyLoginRewards[i].SetAlpha(alpha);
		}
	}
	
	public void 							SetNeedUpdate()
	{
		// Called from UIDailyLoginReward.OnPress when an icon is pressed.
		needUpdate															=	true;
	}
	
	public void 							DragFinished()
	{
		needUpdate															=	false;	
	}
	
	public void 							SetFocusIndex(int newIndex)
	{
		// Only stores the index; the strip does not move, and Update overwrites the value at the
		// next change of centred icon.
		mSelectedIndex														=	newIndex;
	}
	
	public void 							ShowLoginRewardReceived(byte days)
	{
		// days counts from 1: days 3 switches the entry at index 2 to its claimed state, provided
		// the strip has that many entries.
		if(m_DailyLoginRewards.Count > (days - 1) && m_DailyLoginRewards[days - 1] != null)
		{
			m_DailyLoginRewards[days - 1].SetButton(true);
		}
	}
	
	/// <summary>
	/// Shows a single reward. The loops allow rows of two, but rowAmount is 1, so the first tile
	/// makes idx equal rowAmount and both loops stop after one tile at (0, 0).
	/// </summary>
	public void				ShowRewardInfo(byte rewardType, short rewardId, int rewardValue)
	{
		rewardInfoObj.SetActive(true);
		rewardInfoPanel.transform.localPosition 			=	new Vector3(0, 0, 0);
		
		// The list is null after HideRewardInfo, so this guard skips cleanup on the first show
		// after a hide.
		if(m_DailyRewardInfo != null)
		{
			foreach(UIDailyRewardInfo 	rewardInfo in m_DailyRewardInfo)
			{
				rewardInfo.gameObject.SetActive(false);
				DestroyImmediate(rewardInfo.gameObject);
			}
		}
		
		m_DailyRewardInfo									=	new List<UIDailyRewardInfo>();
		
		int 	rowAmount									=	1;
		int 	idx											=	0;
		
		int 	sizeX										=	150;
		int 	sizeY										=	150;
		
		for(int i = 0; i < rowAmount; i++)
		{
			for(int j = 0; j < 2; j++)
			{
				idx											+=	1;
				
				GameObject 			rewardItem				=	Instantiate(rewardInfoTemplate) as GameObject;
				rewardItem.SetActive(true);
				
				rewardItem.transform.parent 					=	rewardInfoPanel.transform;
				
				rewardItem.transform.localPosition 				=	new Vector3(i * sizeX, j * sizeY , 0);
				rewardItem.transform.localRotation				=	Quaternion.identity;
				rewardItem.transform.localScale					=	Vector3.one;
				
				UIDailyRewardInfo	rewardInfo					=	rewardItem.GetComponent<UIDailyRewardInfo>();
				rewardInfo.Init(rewardType, rewardId, rewardValue);
				
				m_DailyRewardInfo.Add(rewardInfo);
				
				if(idx == rowAmount)
					break;
			}
			
			if(idx == rowAmount)
				break;
		}
		
		rewardInfoPanel.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Lays out one tile per reward, two per row, with column j at x j * 150 and row i at y i *
	/// 150; three rewards land at (0,0), (150,0) and (0,150). idx counts across all tiles and stops
	/// both loops once every reward is placed, and an empty list creates no tiles.
	/// </summary>
	public void				ShowRewardInfo(List<SwDailyReward> rewardList)
	{
		rewardInfoObj.SetActive(true);
		rewardInfoPanel.transform.localPosition 			=	new Vector3(-150, 60, 0);
		
		if(m_DailyRewardInfo != null)
		{
			foreach(UIDailyRewardInfo 	rewardInfo in m_DailyRewardInfo)
			{
				rewardInfo.gameObject.SetActive(false);
				DestroyImmediate(rewardInfo.gameObject);
			}
		}
		
		m_DailyRewardInfo									=	new List<UIDailyRewardInfo>();
		
		int 	rowAmount									=	rewardList.Count;
		int 	idx											=	0;
		
		int 	sizeX										=	150;
		int 	sizeY										=	150;
		
		for(int i = 0; i < rowAmount; i++)
		{
			for(int j = 0; j < 2; j++)
			{
				GameObject 			rewardItem				=	Instantiate(rewardInfoTemplate) as GameObject;
				rewardItem.SetActive(true);
				
				rewardItem.transform.parent 					=	rewardInfoPanel.transform;
				
				rewardItem.transform.localPosition 				=	new Vector3(j * sizeX, i * sizeY , 0);
				rewardItem.transform.localRotation				=	Quaternion.identity;
				rewardItem.transform.localScale					=	Vector3.one;
				
				UIDailyRewardInfo	rewardInfo					=	rewardItem.GetComponent<UIDailyRewardInfo>();
				rewardInfo.Init(rewardList[idx].GetRewardType(), rewardList[idx].GetRewardId(), rewardList[idx].GetRewardValue());
				
				m_DailyRewardInfo.Add(rewardInfo);
				
				idx++;
				
				if(idx == rowAmount)
					break;
			}
			
			if(idx == rowAmount)
				break;
		}
		
		// UIGrid then repositions the new children using the grid's own settings.
		rewardInfoPanel.GetComponent<UIGrid>().Reposition();
	}
	
	public void				HideRewardInfo()
	{
		rewardInfoObj.SetActive(false);
		
		foreach(UIDailyRewardInfo 	rewardInfo in m_DailyRewardInfo)
		{
			rewardInfo.gameObject.SetActive(false);
			DestroyImmediate(rewardInfo.gameObject);
		}
		// Leaves the list null, a case both ShowRewardInfo overloads check for.
		m_DailyRewardInfo									=	null;
	}
	
	public void				RefreshQuestInfo(byte index)
	{
		// Re-initialises one quest row from the manager's data, only when both the row list and
		// the quest list have that index.
		if(m_DailyQuestInfoList != null && m_DailyQuestInfoList.Count > index && DailyBonusManager.GetInstance().GetQuestList() != null && DailyBonusManager.GetInstance().GetQuestList().Count > index)
		{
			m_DailyQuestInfoList[index].Init(DailyBonusManager.GetInstance().GetQuestList()[index]);
		}
	}
	
	public 		void					SendGetDailyQuestRewardRequest()
	{
		// Only sends the request; the UI is not updated here.
		TryGetDailyQuestFinalRequest	request			=	new TryGetDailyQuestFinalRequest();
		GameApp.GetInstance().GetNetworkManager().SendRequest(request);
	}
}
