/*
 * Drives the stage-selection carousel: it builds one map panel and one indicator bar per stage,
 * keeps five panels (two left, a centre and two right) arranged around the selected map, and turns
 * drag input into rotation tweens and alpha fades. Start calls Init, which reads the saved
 * selection from the user state, instantiates the panels and lets CalcMapPanelsPosition assign the
 * slots. Update starts the fade-in once loading ends. DragStart, Dragging and DragStop share
 * m_ControlFactor and must be called in that order. An OK click goes through ClickObject, which
 * checks the level lock and may show a trial-weapon or item screen; otherwise OKClicked saves the
 * selection, sets the game mode, shows the loading page and loads the level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MissionSelectUIScript : MonoBehaviour, UIMsgListener
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; other scripts read the current selection and centre
	/// panel through it.
	/// </summary>
	public static MissionSelectUIScript m_Instance;

	public Transform PanelFrontPosition;
	public Transform PanelLeftPosition;
	public Transform PanelRightPosition;
	public Transform PanelBackPosition;
	public Transform PanelFrontInitPosition;
	public Transform PanelLeftInitPosition;
	public Transform PanelRightInitPosition;
	public Transform MapsInitPosition;
	public Transform MapsPosition;
	public Transform LeftClockwisePosition;
	public Transform LeftAntiClockwisePosition;
	public Transform FrontClockwisePosition;
	public Transform FrontAntiClockwisePosition;
	
	[HideInInspector]
	[SerializeField]
	public List<MapPanelScript> m_MapPanels = new List<MapPanelScript>();
	public GameObject MoneyStatusObj;

	public GameObject m_MapsObj;
	public GameObject m_MapPanelTemplate;
	public GameObject m_MapBarsObj;
	public GameObject m_MapBarTemplate;

	[SerializeField][HideInInspector]
	public List<UISprite> m_MapBars = new List<UISprite>();
	
	MapPanelScript m_PanelLeft2;
	MapPanelScript m_PanelLeft1;
	MapPanelScript m_PanelCenter;
	MapPanelScript m_PanelRight1;
	MapPanelScript m_PanelRight2;
	
	/// <summary>
	/// Map indices of the five visible slots, wrapped around Global.TOTAL_STAGE and recomputed by
	/// CalcMapPanelsPosition.
	/// </summary>
	int m_Left2_ID;
	int m_Left1_ID;
	int m_Front_ID;
	int m_Right1_ID;
	int m_Right2_ID;
	
	float m_WaitForRotatingTime = 0.5f;
	float m_InitMapTweenDelay = 0.6f;
	float m_InitMapTweenDelayContinue = 0.2f;
	float m_InitMapTweenDuration = 0.2f;
	float m_MapsTweenDuration = 0.7f;
	
	public float m_DragSpeed = 0.1f;
	public float NotFrontPanelAlpha = 0.5f;
	
	/// <summary>
	/// Drag progress: DragStart sets it to 0.5, Dragging adds to it, and DragStop chooses the
	/// outcome from thresholds. It is not clamped here.
	/// </summary>
	float m_ControlFactor;
	
	bool m_WaitForMapRotating = false;
	float m_StartWaitTime;
	
	/// <summary>
	/// Played becomes true once StartTweenAlpha runs; Finised becomes true when Update sees the
	/// centre panel fully opaque.
	/// </summary>
	bool m_IsStartTweenPlayed = false;
	bool m_IsStartTweenFinised = false;

	/// <summary>
	/// When true, OKClicked clears GlobalData's Partner; SetSoloPlay changes it.
	/// </summary>
	bool m_IsSoloPlay = true;

	public GameObject m_OKButton;
	public UILabel m_OKLabel;

	public EDifficultMode m_difficultMode { get; set;}
	public int m_SeletecedMapID { get; set;}
	public int m_SeletecedLevelID { get; set;}

	void Awake()
	{
		m_Instance = this;
	}
	
	void OnDestroy()
	{
		m_Instance = null;
	}
	
	void Start()
	{
		Init();

		// If no IAP UI exists, one is created off-screen at y -1000; the next line needs
		// IapScript.mInstance to be non-null by then.
		if(IapScript.mInstance == null)
		{
			GameObject aObject = Resources.Load("UI/Menu/IAP/Prefab/IapUI") as GameObject;
			GameObject aIap = (GameObject)GameObject.Instantiate(aObject, new Vector3(0, -1000, 0), Quaternion.identity) ;
		}
		IapScript.mInstance.gameObject.SetActive(false);
	}
	
	public void Init()
	{
		m_MapsObj.transform.localPosition = MapsPosition.localPosition;
		UserState aUserState = GameApp.GetInstance().GetUserState();
		// Without a user state, nothing is built and the OK button listener is never added.
		if(aUserState != null)
		{
			// Both lists are rebuilt in step, so m_MapPanels[i] and m_MapBars[i] belong to the
			// same stage i.
			m_MapPanels.Clear();
			m_MapBars.Clear();
			
			m_SeletecedMapID = GameApp.GetInstance().GetUserState().GetSelectedStageIndex();
			m_SeletecedLevelID = GameApp.GetInstance().GetUserState().GetSelectedSubStageIndex();
			m_difficultMode = GameApp.GetInstance().GetUserState().GetSelectedDifficultMode();
			

			for (int i = 0; i < Global.TOTAL_STAGE; i++)
			{
				// create map panel
				GameObject mapPanelObj = (GameObject)Instantiate(m_MapPanelTemplate);
				mapPanelObj.transform.parent = m_MapsObj.transform;
				// Every panel starts at the back position with its collider off;
				// CalcMapPanelsPosition then decides which panels are shown and clickable.
				mapPanelObj.transform.localPosition = PanelBackPosition.localPosition;
				mapPanelObj.transform.localRotation = PanelBackPosition.localRotation;
				mapPanelObj.transform.localScale = PanelBackPosition.localScale;
				mapPanelObj.collider.enabled = false;
				MapPanelScript mapPanelScript = mapPanelObj.GetComponent<MapPanelScript>();
				mapPanelScript.Init(i);
				
				m_MapPanels.Add(mapPanelScript);
				
				// create map bar
				GameObject barObj = (GameObject)Instantiate(m_MapBarTemplate);
				barObj.transform.parent = m_MapBarsObj.transform;
				barObj.transform.localPosition = Vector3.zero;
				barObj.transform.localRotation = Quaternion.identity;
				barObj.transform.localScale = Vector3.one;

				m_MapBars.Add(barObj.GetComponent<UISprite>());
			}
			
			Vector3 pos = m_MapBarsObj.transform.localPosition;

			UIGrid grid = m_MapBarsObj.GetComponent<UIGrid>();
			// The grid is laid out only after all the bars exist, so it spaces all of them.
			grid.Reposition();
			
			CalcMapPanelsPosition(true);
			
			m_IsStartTweenPlayed = false;
			m_IsStartTweenFinised = false;
			// All five slot fields must already be assigned by CalcMapPanelsPosition; they start
			// transparent so they can fade in.
			m_PanelRight2.SetAlphas(0.0f);
			m_PanelRight1.SetAlphas(0.0f);
			m_PanelLeft1.SetAlphas(0.0f);
			m_PanelLeft2.SetAlphas(0.0f);
			m_PanelCenter.SetAlphas(0.0f);
			
			// While the loading screen is still up, the fade is left to Update, which starts it
			// once loading ends.
			if (LoadingUIScript.mInstance != null && !LoadingUIScript.mInstance.IsLoading())
			{
				StartTweenAlpha();
			}
			UIEventListener.Get(m_OKButton).onClick += ClickObject;
		}
	}
	
	public void StartTweenAlpha()
	{
		// Only the right, left and centre neighbours get a start tween, with staggered values; the
		// outer two panels stay at the alpha 0 set in Init.
		m_PanelRight1.SetTweenAlphaAtStart(0.25f);
		m_PanelLeft1.SetTweenAlphaAtStart(0.50f);
		m_PanelCenter.SetTweenAlphaAtStart(0.75f);
		
		m_IsStartTweenPlayed = true;
	}
	
	public void CalcMapPanelsPosition(bool setRotationImmediately)
	{
		m_Front_ID = m_SeletecedMapID;
		// Each ID wraps by one lap, e.g. with 5 stages and front 0: left1 4, left2 3, right1 1,
		// right2 2.
		m_Left1_ID = (m_Front_ID - 1) < 0 ? (m_Front_ID - 1) + Global.TOTAL_STAGE : (m_Front_ID - 1);
		m_Left2_ID = (m_Left1_ID - 1) < 0 ? (m_Left1_ID - 1) + Global.TOTAL_STAGE : (m_Left1_ID - 1);		
		m_Right1_ID = (m_Front_ID + 1) >= Global.TOTAL_STAGE ? (m_Front_ID + 1) - Global.TOTAL_STAGE : (m_Front_ID + 1);
		m_Right2_ID = (m_Right1_ID + 1) >= Global.TOTAL_STAGE ? (m_Right1_ID + 1) - Global.TOTAL_STAGE : (m_Right1_ID + 1);
		
		for (int i = 0; i < m_MapPanels.Count; i++)
		{
			MapPanelScript mapPanel = m_MapPanels[i];
			UISprite starBar = m_MapBars[i];
			
			// True snaps the rotations at once; false leaves the transforms alone so the tweens
			// started by DragStop can finish.
			if(setRotationImmediately)
			{
				mapPanel.transform.localRotation = PanelBackPosition.localRotation;
			}
			// Every panel is first reset to hidden, depth 0 and bar "move_n"; the branches below
			// restore only the front panel and its neighbours.
			mapPanel.CancelLevelButtons();
			mapPanel.collider.enabled = false;
			mapPanel.m_Panel.alpha = 0.0f;
			mapPanel.m_Panel.depth = 0;
			
			mapPanel.m_MapSprite.alpha = 0.0f;
			mapPanel.DifficultySelection.gameObject.SetActive(false);

			starBar.spriteName = "move_n";
			
			// The front panel is the only one with an enabled collider, depth 1, full alpha and
			// the "move_u" bar.
			if (mapPanel.m_MapID == m_Front_ID)
			{
				if(setRotationImmediately)
				{
					mapPanel.transform.localRotation = PanelFrontPosition.localRotation;
				}

				mapPanel.collider.enabled = true;
				m_PanelCenter = mapPanel;
				mapPanel.SelectLevelButton();
				mapPanel.m_Panel.alpha = 1.0f;
				mapPanel.m_Panel.depth = 1;
				mapPanel.m_MapSprite.alpha = 1.0f;
				starBar.spriteName = "move_u";
			}
			else if (mapPanel.m_MapID == m_Left1_ID)
			{
				if(setRotationImmediately)
				{
					mapPanel.transform.localRotation = PanelLeftPosition.localRotation;
				}
				mapPanel.m_Panel.alpha = NotFrontPanelAlpha;
				mapPanel.m_MapSprite.alpha = NotFrontPanelAlpha;
				m_PanelLeft1 = mapPanel;
			}
			else if (mapPanel.m_MapID == m_Left2_ID)
			{
				m_PanelLeft2 = mapPanel;
			}
			else if (mapPanel.m_MapID == m_Right1_ID)
			{
				if(setRotationImmediately)
				{
					mapPanel.transform.localRotation = PanelRightPosition.localRotation;
				}
				mapPanel.m_Panel.alpha = NotFrontPanelAlpha;
				mapPanel.m_MapSprite.alpha = NotFrontPanelAlpha;
				
				m_PanelRight1 = mapPanel;
			}
			else if (mapPanel.m_MapID == m_Right2_ID)
			{
				m_PanelRight2 = mapPanel;
			}
		}
		
		// Difficulty selection is shown unless the centre map's ID equals
		// Global.TOTAL_ACTIVATED_STAGE, the same ID that OKClicked and ClickObject refuse.
		if(m_PanelCenter.m_MapID != Global.TOTAL_ACTIVATED_STAGE)
		{
			m_PanelCenter.DifficultySelection.gameObject.SetActive(true);
		}
	}
	
	public void DragStart()
	{
		m_ControlFactor = 0.5f;
		
		// Each panel gets two target transforms and a starting factor that matches its slot, with
		// the centre starting halfway at 0.5.
		m_PanelCenter.DragStart(LeftAntiClockwisePosition, PanelRightPosition, 0.5f);
		m_PanelLeft1.DragStart(PanelBackPosition, FrontClockwisePosition, 0.5f);
		m_PanelLeft2.DragStart(PanelBackPosition, PanelLeftPosition, 0.0f);
		m_PanelRight1.DragStart(FrontAntiClockwisePosition, PanelBackPosition, 0.5f);
		m_PanelRight2.DragStart(PanelRightPosition, PanelBackPosition, 1.0f);
	}
	
	public void DragStop()
	{
		// Above 0.75 the left neighbour becomes the front, below 0.25 the right neighbour does,
		// and anything in between snaps back; a map change resets the level to 1.
		if (m_ControlFactor > 0.75f) // go to left
		{
			m_PanelCenter.DragStop(m_PanelCenter.transform, PanelRightPosition, true);
			m_PanelLeft1.DragStop(m_PanelLeft1.transform, PanelFrontPosition, true);
			m_PanelLeft2.DragStop(m_PanelLeft2.transform, PanelLeftPosition, true);
			m_PanelRight1.DragStop(m_PanelRight1.transform, PanelBackPosition, true);
			m_PanelRight2.DragStop(m_PanelRight2.transform, PanelBackPosition, true);

			m_SeletecedMapID = m_PanelLeft1.m_MapID;
			m_SeletecedLevelID = 1;
			
			// Passing false keeps the current transforms, so the DragStop tweens animate from
			// where the drag left them.
			CalcMapPanelsPosition(false);
		}
		else if (m_ControlFactor < 0.25f) // go to right
		{
			
			m_PanelCenter.DragStop(PanelLeftPosition, m_PanelCenter.transform, false);
			m_PanelLeft1.DragStop(PanelBackPosition, m_PanelLeft1.transform, false);
			m_PanelLeft2.DragStop(PanelBackPosition, m_PanelLeft2.transform, false);
			m_PanelRight1.DragStop(PanelFrontPosition, m_PanelRight1.transform, false);
			m_PanelRight2.DragStop(PanelRightPosition, m_PanelRight2.transform, false);
			
			m_SeletecedMapID = m_PanelRight1.m_MapID;
			m_SeletecedLevelID = 1;
			
			CalcMapPanelsPosition(false);
		}
		else if (m_ControlFactor < 0.5f)	// back to center
		{
			m_PanelCenter.DragStop(m_PanelCenter.transform, PanelFrontPosition, true);
			m_PanelLeft1.DragStop(m_PanelLeft1.transform, PanelLeftPosition, true);
			m_PanelLeft2.DragStop(m_PanelLeft2.transform, PanelBackPosition, true);
			m_PanelRight1.DragStop(m_PanelRight1.transform, PanelRightPosition, true);
			m_PanelRight2.DragStop(m_PanelRight2.transform, PanelBackPosition, true);
		}
		else	// back to center
		{
			
			m_PanelCenter.DragStop(PanelFrontPosition, m_PanelCenter.transform, false);
			m_PanelLeft1.DragStop(PanelLeftPosition, m_PanelLeft1.transform, false);
			m_PanelLeft2.DragStop(PanelBackPosition, m_PanelLeft2.transform, false);
			m_PanelRight1.DragStop(PanelRightPosition, m_PanelRight1.transform, false);
			m_PanelRight2.DragStop(PanelBackPosition, m_PanelRight2.transform, false);
		}
	}
	
	public void Dragging(float delta)
	{
		// For example, delta 100, deltaTime 0.02 and speed 0.1 add 0.2; positive deltas push
		// toward the left commit above 0.75.
		m_ControlFactor += delta * Time.deltaTime * m_DragSpeed;
		
		// Centre alpha peaks at 1 when the factor is 0.5 and falls to NotFrontPanelAlpha at 0 or
		// 1, e.g. factor 0.25 gives t 0.5 and alpha 0.75 with the default 0.5.
		float centerAlpha = Mathf.Lerp(NotFrontPanelAlpha, 1.0f, 
									   (m_ControlFactor < 0.5f) ? (m_ControlFactor * 2) : (2 - m_ControlFactor * 2));
		// Mathf.Lerp clamps t to 0..1, so these alphas stay in range even if the factor
		// overshoots.
		float left1Alpha = Mathf.Lerp(0.0f, 1.0f, m_ControlFactor);
		float left2Alpha = Mathf.Lerp(0.0f, NotFrontPanelAlpha, m_ControlFactor);
		float right1Alpha = Mathf.Lerp(1.0f, 0.0f, m_ControlFactor);
		float right2Alpha = Mathf.Lerp(NotFrontPanelAlpha, 0.0f, m_ControlFactor);
		
		m_PanelCenter.Dragging(m_ControlFactor);
		m_PanelCenter.m_Panel.alpha = centerAlpha;
		m_PanelCenter.m_MapSprite.alpha = centerAlpha;
		
		m_PanelLeft1.Dragging(m_ControlFactor);
		m_PanelLeft1.m_Panel.alpha = left1Alpha;
		m_PanelLeft1.m_MapSprite.alpha = left1Alpha;
		
		m_PanelLeft2.Dragging(m_ControlFactor);
		m_PanelLeft2.m_Panel.alpha = left2Alpha;
		m_PanelLeft2.m_MapSprite.alpha = left2Alpha;
		
		m_PanelRight1.Dragging(m_ControlFactor);
		m_PanelRight1.m_Panel.alpha = right1Alpha;
		m_PanelRight1.m_MapSprite.alpha = right1Alpha;
		
		m_PanelRight2.Dragging(m_ControlFactor);
		m_PanelRight2.m_Panel.alpha = right2Alpha;
		m_PanelRight2.m_MapSprite.alpha = right2Alpha;
	}
	
	public void OKClicked()
	{
		// Launch is refused for the TOTAL_ACTIVATED_STAGE map, for unset (-1) IDs, or when
		// ShowTutorial returns true, which it never does here.
		if(m_SeletecedMapID == Global.TOTAL_ACTIVATED_STAGE || m_SeletecedMapID == -1 || m_SeletecedLevelID == -1 || ShowTutorial(m_SeletecedMapID, m_SeletecedLevelID)){
	  		return;
		}

		// The selection is saved, cast to byte, before the level load starts.
		GameApp.GetInstance().GetUserState().SetSelectedStageIndex((byte)m_SeletecedMapID);
		GameApp.GetInstance().GetUserState().SetSelectedSubStageIndex((byte)m_SeletecedLevelID);
		GameApp.GetInstance().GetUserState().SetSelectedDifficultMode(m_difficultMode);
		GameApp.GetInstance().Save();
		if(m_IsSoloPlay)
		{
			GlobalData.GetInstance().Partner = null;
		}


		// The sub-stage ID alone decides the mode; any ID that is not special plays as campaign.
		if (m_SeletecedLevelID == Global.SURVIVAL_SUB_STAGE_ID){
			GameApp.GetInstance().GetGameMode().ModePlay = Mode.Survival;
		}else if (m_SeletecedLevelID == Global.BOSS_SUB_STAGE_ID){
			GameApp.GetInstance().GetGameMode().ModePlay = Mode.Boss;
		}else if (m_SeletecedLevelID == Global.BOSS_FINAL_SUB_STAGE_ID){
			GameApp.GetInstance().GetGameMode().ModePlay = Mode.BOSS_FINAL;
		}else{
			GameApp.GetInstance().GetGameMode().ModePlay = Mode.CamPain;
		}

		if (MenuMusicScript.mInstance != null){
			MenuMusicScript.mInstance.Stop();
		}
		
		// The level name is read before the loading page and the drop request, and it is used by
		// LoadLevel last.
		string levelName = GameApp.GetInstance().GetUserState().GetLevelConfig(m_SeletecedMapID, m_SeletecedLevelID).levelName;
		
		Debug.Log("levelName = " + levelName);


		ShowLoadingPage(m_difficultMode, m_SeletecedMapID, m_SeletecedLevelID);

		SwVoidDataManager.TryGetRandomDropFromOnline(m_difficultMode, (byte)m_SeletecedMapID, (byte)m_SeletecedLevelID, false);

		GameWorld.LoadLevel(levelName, ELevelType.GAME);
	}
	
    public void SetWaitForMapRotate()
	{
		m_WaitForMapRotating = true;
	}
	
	void Update()
	{
		// Unlike Init, this path does not null-check LoadingUIScript.mInstance, so it must exist
		// until the fade starts.
		if (!m_IsStartTweenPlayed)
		{
			if (!LoadingUIScript.mInstance.IsLoading())
			{
				StartTweenAlpha();
			}
		}
		else if (m_IsStartTweenPlayed && !m_IsStartTweenFinised)
		{
			// Once the centre panel reaches alpha 1, every map sprite's tween panel is forced
			// fully opaque and this branch stops running.
			if (m_PanelCenter.m_Panel.alpha >= 1.0f)
			{
				foreach (MapPanelScript mapPanel in m_MapPanels)
				{
					mapPanel.m_MapSpriteTweenAlpha.GetComponent<UIPanel>().alpha = 1.0f;
				}
				m_IsStartTweenFinised = true;
			}
		}
	}
	
	public void StopRotation()
	{
	}
	
	public void ClickObject(GameObject go)
	{
		if (go == m_OKButton)	// OK
	  {
		// This uses the same guard as OKClicked, but here a refused launch plays the cancel sound.
		if( m_SeletecedMapID == Global.TOTAL_ACTIVATED_STAGE || m_SeletecedMapID == -1 || m_SeletecedLevelID == -1 || ShowTutorial(m_SeletecedMapID, m_SeletecedLevelID))
		{
	  		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_CANCEL);
		}
		else if(!m_PanelCenter.m_LevelButtons[m_SeletecedLevelID].IsLocked())
		{
			AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);
			GameApp.GetInstance().GetUserState().GenerateTrialWeaponID(m_difficultMode, m_SeletecedMapID, m_SeletecedLevelID);
				
			Debug.Log("mTrialWeaponID = " + GameApp.GetInstance().GetUserState().GetTrialWeaponID());
			Debug.Log("mTodayTrialed = " + GameApp.GetInstance().GetUserState().GetTodayTrailed());
			// Priority order: a trial-weapon push, then an item push when an empty item slot
			// exists and pushing is allowed, then a direct launch; the push screens do not call
			// OKClicked here.
			if (GameApp.GetInstance().GetUserState().GetTrialWeaponID() > 0)
			{
				PushTrialWeapon();
			}
			else if(GameApp.GetInstance().GetUserState().IsThereNullItem() && GameApp.GetInstance().GetUserState().CanPushItem())
			{
				PushItem();
			}
			else
			{
				OKClicked();
			}
		}else{
			LockMsg();
		}
		}
	}
	
	public MapPanelScript GetCenterMapPanel()
	{
  		return m_PanelCenter;
	}
	
	public static void ShowLoadingPage(EDifficultMode diffMode, int mapID, int levelID)
	{
		// The key is a two-digit 1-based map plus a two-digit level, e.g. map 0 and level 3 give
		// "0103".
		string postFix = ((mapID + 1) >= 10) ?  (mapID + 1).ToString() : ("0" + (mapID + 1).ToString()); 
		postFix += (levelID >= 10) ? levelID.ToString() : "0" + levelID.ToString();


		string tip = string.Empty;
		bool isGetTipList = false;
		bool isGetMissionTipList = false;

			// Tips
			GameDataTable TipListTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.TIP_LIST, DataSheetName.TIP_LEVEL);
			// The level sheet is searched first: column 0 holds the key and column 1 the tip text;
			// the first match wins.
			for(int i = 0; i < TipListTable.Count; i++)
			{
				string tipID = TipListTable.GetString(i, 0);
				if (tipID.Equals(postFix))
				{
					isGetTipList = true;
		  			tip = TipListTable.GetString(i, 1);
					break;
				}	
			}

			if(!isGetTipList)
			{
				// As a fallback, the type of mission 0 is matched against fixed keys in the
				// mission sheet, and the first matching row's tip is used.
				Mission aMission = MissionManager.GetInstance().GetMission((byte)mapID, (byte)levelID, 0, diffMode);
				TipListTable = GameDataManager.GetInstance().GetGameDataTable(DataFileName.TIP_LIST, DataSheetName.TIP_MISSION);
				for(int i = 0; i < TipListTable.Count; i++)
				{	
					string missionData = TipListTable.GetString(i, 0);
					Debug.Log("missionData = " + missionData);					
					
					switch(aMission.Type)
					{
						case MissionType.DESTINATION :
							{
								if(missionData.Equals("SP.Destination"))
								{
									isGetMissionTipList = true;
								}
							}
							break;
						case MissionType.SURVIVAL:
							{
								if(missionData.Equals("SP.Suvival"))
								{
									isGetMissionTipList = true;
								}
							}
							break;
						case MissionType.KILL_ENEMIES_AREA:
							{
								if(missionData.Equals("SP.KillArea"))
								{
									isGetMissionTipList = true;
								}
							}
							break;
						case MissionType.PROTECTION:
							{
								if(missionData.Equals("SP.Protect"))
								{
									isGetMissionTipList = true;
								}
							}
							break;
						case MissionType.EXPLOSION_KILL_ENEMY :
							{	
								if(missionData.Equals("SP.Explosion"))
								{
									isGetMissionTipList = true;
								}		
							}
							break;
						case MissionType.CHARGE_DESTROY:
							{	
								if(missionData.Equals("SP.ChageDestory"))
								{
									isGetMissionTipList = true;
								}		
							}
							break;
						default:
							break;
					}

					if(isGetMissionTipList)
					{
						tip = TipListTable.GetString(i, 1);
						break;
					}
				}
		
				// If neither sheet matched, the first tip is random too.
				if(!isGetMissionTipList)
				{
	  				tip = LoadingUIScript.mInstance.GetRandomTip();
				}
			}
		
		// The second tip is redrawn until it differs from the first, so the random tip pool needs
		// at least two distinct entries.
		string randomTip = LoadingUIScript.mInstance.GetRandomTip();
		while(randomTip.Equals(tip))
		{
			randomTip = LoadingUIScript.mInstance.GetRandomTip();
		}

		LoadingUIScript.mInstance.StartLoading(tip, randomTip);
	}
	
	bool ShowTutorial(int MapID, int LevelID)
  	{
		return false;
	}

	public void SetSoloPlay(bool isSolo)
	{
		m_IsSoloPlay = isSolo;
	}

	public void LockMsg(){

		// Event ID 26 tags this box so that OnMsgButtonClick can tell it apart from other
		// messages.
		UIMsgBox.instance.ShowMessage(this, LocalizationManager.GetInstance().GetString("LOC_ICON_29") + "\n" + LocalizationManager.GetInstance().GetString("LOC_UNLOCK_LEVEL"), 2, 26);
	}

	public void OnMsgButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
	{
		// For the unlock box, BUTTON_1 opens the Nothing page, sets IsGotoUnlockIAP and then opens
		// the Package page; for other boxes, BUTTON_1 only closes them.
		if (whichMsg.EventId == 26)
		{
			UIMsgBox.instance.CloseMessage();
			if (buttonId == UIMsg.UIMsgButton.BUTTON_1)
			{		
				IapScript.mInstance.OpenPage(IapScript.IapType.Nothing);
				IapScript.mInstance.IsGotoUnlockIAP = true;
				IapScript.mInstance.OpenPage(IapScript.IapType.Package);
			}
			
		}
		else
		{
			if (buttonId == UIMsg.UIMsgButton.BUTTON_1)
			{
				UIMsgBox.instance.CloseMessage();
			}
		}
	}

	public void SetMoneyStatusObjActive(bool active)
	{
		MoneyStatusObj.SetActive(active);
	}

	public void PushTrialWeapon()
	{
		GameObject aObject = Resources.Load("UI/Menu/IAP/Prefab/WeaponTrialPush") as GameObject;
		GameObject aTrial = (GameObject)GameObject.Instantiate(aObject);
	}

	public void PushItem()
	{
		GameObject aObject = Resources.Load("UI/Menu/IAP/Prefab/ItemPushUI") as GameObject;
		GameObject aItemPush = (GameObject)GameObject.Instantiate(aObject);
		// The time of this push is stored in the user state.
		GameApp.GetInstance().GetUserState().SetPushItemTime(DateTime.Now);
	}
}
