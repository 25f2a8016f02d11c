/*
 * Drives a radar minimap overlay. Each UI update converts the world positions of the local player,
 * partners, mission radar points, pickups, the CTF flag, enemies or opponents, respawn points and
 * capture points into minimap-local coordinates, using a linear map over the level's world
 * rectangle. It then asks UIMiniMap to activate, move or rotate a sprite for each key. Keys drawn
 * in a frame are gathered in one list, and sprites whose keys are absent are removed at the end of
 * the frame. Enemy and opponent markers refresh once per sweep of the scanning-line tween.
 * Inspector flags turn the same component into a pause-menu copy, a bomb-streak targeting screen,
 * or a rebirth respawn picker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIRadar : GameUI
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy only when this is not the pause-menu copy, so the
	/// pause-menu radar never replaces or clears the in-game reference.
	/// </summary>
	public static UIRadar mInstance;
	
	[SerializeField] private UIMiniMapViewClipping m_UIMiniMapViewClipping;
	[SerializeField] private UnityEngine.GameObject m_UIMiniMapPanel;
	[SerializeField] public UIMiniMap m_UIMiniMap;
	[SerializeField] private UIScale m_MapScale;
	[SerializeField] private TweenPosition m_ScanningLine;
	[SerializeField] private UnityEngine.GameObject  m_MapContainer;
	
	/// <summary>
	/// Only the y half-height is read here: Start runs the scanning line between +90% and -90% of
	/// it, e.g. 200 gives 90 and -90.
	/// </summary>
	[SerializeField] private Vector2 m_PlayerViewField = new Vector2(200,200);  //雷达的可视范围
	/// <summary>
	/// Overwritten from the level config in Start. TransformWorldPointToLocalPoint divides by the x
	/// and z differences of these two corners, so they must differ on both axes.
	/// </summary>
	[SerializeField] private Vector3 m_WorldTopLeft = Vector3.zero;  //世界左上角
	[SerializeField] private Vector3 m_WorldBottomRight = Vector3.zero;  //世界右下角
	[SerializeField] private bool m_IsForPauseMenu = false;
	/// <summary>
	/// Keys that AddTargetEffect has already built an effect for; OnUIUpdate checks this list so
	/// each radar point gets its effect once.
	/// </summary>
	public List<string> mTargetEffectKeys = new List<string>();
	public GameObject TargetEffects;
	public GameObject TargetEffectTemplate;
	public GameObject TargetIndication;
	
	/// <summary>
	/// Multiplier that SetBombIconRadius applies to the bomb icon's scale and OnDisable divides
	/// back out; RANDOM_MISSLE also uses it as the largest random offset from the chosen point.
	/// </summary>
	private float BombRadius = 1f;
	
	private Transform mLocalPlayer;
	private string mLocalPlayerKey;
	
	private GameObject m_MapImage;
	
	//------------- for pvp -----------
	public bool IsForPVP = false;
	/// <summary>
	/// Enemy names drawn at the last scan refresh; outside PVP they are re-added to the key list
	/// every frame so enemy sprites persist between sweeps.
	/// </summary>
	private List<string> mEnemyKeyList = new List<string>();
	/// <summary>
	/// One-shot latch: cleared when the scan tween passes 0.75 and a refresh runs, set again once
	/// the factor drops below 0.75, so each sweep refreshes once.
	/// </summary>
	private bool mIsRefreshEnemy = true;
	/// <summary>
	/// In coop this is rebuilt every frame from live partners; in PVP it is rebuilt only at a scan
	/// refresh and re-added to the key list each frame.
	/// </summary>
	private List<string> mRemotePlayerKeyList = new List<string>();
	/// <summary>
	/// Channel IDs, as strings, of opponents seen attacking since the last scan; CheckPlayerFired
	/// fills it and the PVP refresh clears it.
	/// </summary>
	private List<string> mFiredRemotePlayerList = new List<string>();
	/// <summary>
	/// Channel ID to true when the last MoveSpriteTo had to clamp that player's sprite to the
	/// clipping edge; those players are re-clamped every frame until they fall back inside.
	/// </summary>
	private Dictionary<int,bool> mIsRemotePlayerOutofRadar = new Dictionary<int,bool>();
	
	//-------------	for bomb streak ------
	public bool IsForBombStreak = false;
	public GameObject BombIcon;
	public GameObject BombButton;
	public short SkillId;
	public AdvancedSkill.EMissleType BombType;
	/// <summary>
	/// Marks whether mPreCalcZ holds the screen depth of the bomb or rebirth button, so later touch
	/// points can be turned back into world positions at that depth.
	/// </summary>
	private bool mPreCalcFinish = false;
	private float mPreCalcZ;
	
	//------------- for rebirth -------
	public bool IsForRebirth = false;
	public GameObject RebirthSelect;
	public UILabel  mRebirthMithril;
	public UILabel m_Number;
	public GameObject RebirthButton;
	public GameObject UnabledButton;
	public GameObject ExitButton;
	/// <summary>
	/// Timer value at which the next one-second countdown pulse begins; rebirthAnimaStartTimer
	/// holds where the current pulse started.
	/// </summary>
	float rebirthTimer = 0f;
	float rebirthAnimaStartTimer = 0f;
	Vector3 mBaseScale;
	Color mBaseColor;
	/// <summary>
	/// False until the first rebirth frame collects respawn points; reset when the player leaves
	/// the waiting state so the next death collects them again.
	/// </summary>
	bool bRebirthInit = false;

	// respawn points
	List<GameObject> respawnPoints = new List<GameObject>();
	/// <summary>
	/// Sprite keys of the respawn points shown this frame, rebuilt each rebirth frame and searched
	/// when snapping the selector.
	/// </summary>
	private List<string> respawnPointsKeyList = new List<string>();
	
	public GameObject MutantTimeObj;
	public UILabel TimeLabel;
	//---- for KOH_Domination -----------
	private PointScript[] DominationPoints = new PointScript[3];
	private PointScript KOHPoint;
	
	private void Awake()
	{
		if(!m_IsForPauseMenu)
		{
			mInstance = this;
		}
		
		// OnClickThumb treats a click on this panel as the cue to cycle the map scale and to show
		// the bomb or rebirth controls.
		AddButtonListener(m_UIMiniMapPanel);
		if(IsForBombStreak)
		{
			// The bomb button and icon stay hidden until the panel is tapped.
			UIEventListener.Get(BombButton).onClick += OnClickThumb;
			BombButton.SetActive(false);
			BombIcon.SetActive(false);
			mPreCalcFinish = false;
		}
		
		if(IsForRebirth)
		{
			// Base scale and colour are captured so the countdown pulse scales and fades relative
			// to the designed values.
			mBaseScale = m_Number.transform.localScale;
			mBaseColor = m_Number.color;
			mPreCalcFinish = false;
			
			RebirthSelect.SetActive(false);
			// The exit and rebirth buttons both go to OnClickThumb, which tells them apart by the
			// clicked object.
			UIEventListener.Get(ExitButton).onClick += OnClickThumb;
			UIEventListener.Get(RebirthButton).onClick += OnClickThumb;
		}
	}
	
	private void OnDestroy()
	{
		if(m_MapImage != null)
		{
			// The instantiated map image is released through MemoryManager.
			MemoryManager.FreeNGUI(m_MapImage);
		}
		
		if(!m_IsForPauseMenu)
		{
			mInstance = null;
		}
	}

	private void OnDisable()
	{
		if(IsForBombStreak)
		{
			// Undoes SetBombIconRadius: a radius of 3 multiplied the icon scale by 3, and dividing
			// by 3 restores it. Resetting to 1 keeps the next call from compounding.
			BombIcon.transform.localScale /= BombRadius;
			BombRadius = 1;
		}
	}
	
	// Use this for initialization
	public void Reset()
	{
		// Unlike Start, this does not check for a missing local player before reading its
		// transform.
		mLocalPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetTransform();
	}
	
	void Start()
	{
		if(m_ScanningLine != null)
		{
			// The scanning line sweeps from 90% of the top half to 90% of the bottom half; its
			// tweenFactor later drives the enemy refresh.
			m_ScanningLine.from = new Vector3(0,m_PlayerViewField.y/2 * 0.9f,0);
			m_ScanningLine.to = new Vector3(0,-m_PlayerViewField.y/2 * 0.9f,0);
		}
		
		if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
		{
			mLocalPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetTransform();
			// With the range-enlarge skill, SetPowerUpRadar speeds up the sweep and enables the
			// power-up scale, though only in PVP.
			if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetSkills().GetSkill(SkillsType.RADAR_RANGE_ENLARGE) > 0)
				SetPowerUpRadar(true);
			else
				SetPowerUpRadar(false);
		}
		else
		{
			mLocalPlayer = null;
		}
		
		mLocalPlayerKey = "Player";
		
		// The local player's sprite uses a fixed key that OnUIUpdate always keeps in its key list.
		m_UIMiniMap.ActivateSpriteIfNot(mLocalPlayerKey,"Player");
		
		LevelConfig config;
		// The config source depends on mode: coop uses the selected net index and the boss-final
		// sub-stage or 0, VS passes 0 first with the index second, and other modes use the current
		// level.
		if(GameApp.GetInstance().GetGameMode().IsCoopMode())
		{
			if(GameApp.GetInstance().GetGameMode().ModePlay == Mode.BOSS_FINAL)
				config = GameApp.GetInstance().GetUserState().GetLevelConfig(GameApp.GetInstance().GetUserState().GetSelectedNetIndex(), Global.BOSS_FINAL_SUB_STAGE_ID);
			else
				config = GameApp.GetInstance().GetUserState().GetLevelConfig(GameApp.GetInstance().GetUserState().GetSelectedNetIndex(), 0);
		}
		else if(GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			config = GameApp.GetInstance().GetUserState().GetVSLevelConfig(0, GameApp.GetInstance().GetUserState().GetSelectedNetIndex());
		}
		else
		{
			config = GameApp.GetInstance().GetUserState().GetCurrentLevelConfig();
		}
		
		string mapName = "map11";
		GameObject mapObj;
		// Loads the minimap prefab named by the config and falls back to the "map11" prefab when
		// that one is not found.
		mapObj =(GameObject)Resources.Load("UI/Common/MiniMaps/" + config.mapName);
		if(mapObj == null)
			mapObj =(GameObject)Resources.Load("UI/Common/MiniMaps/" + mapName);
		
		m_MapImage = Instantiate(mapObj) as UnityEngine.GameObject;

		m_MapImage.SetActive(true);
		m_MapImage.transform.parent = m_MapContainer.transform;
		m_MapImage.transform.localPosition = Vector3.zero;
		m_MapImage.transform.localRotation = Quaternion.identity;
		m_MapImage.transform.localScale = Vector3.one;
		// The texture is sized to the minimap size so its pixels line up with coordinates from
		// TransformWorldPointToLocalPoint.
		m_MapImage.GetComponent<UITexture>().height = (int)m_UIMiniMap.GetMapSize().y;
		m_MapImage.GetComponent<UITexture>().width = (int)m_UIMiniMap.GetMapSize().x;
		m_MapImage.GetComponent<UITexture>().alpha = 0.6f;
		
		
		
		// Until these corners are set, the world-to-map conversion uses zero corners.
		m_WorldTopLeft = config.topLeft;
		m_WorldBottomRight = config.bottomRight;
		
		//	Boss模式时显示时间
		if(MutantTimeObj != null)
		{
			// The countdown object is shown only in boss-versus-player mode; OnUIUpdate refreshes
			// its label.
			if(GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
			{
				MutantTimeObj.SetActive(true);
			}
			
			else
			{
				MutantTimeObj.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the whole marker set each frame. Every section that keeps sprites adds their keys
	/// to keyList, and RemoveSpriteWithout drops everything else at the end.
	/// </summary>
	protected override void OnUIUpdate()
	{
		base.OnUIUpdate();
		// Any new marker source must add its keys here, or its sprites are removed in the same
		// frame.
		List<string> keyList = new List<string>();
		keyList.Add(mLocalPlayerKey);
		
		// Picks up a local player that appears after Start, applying the same radar skill check.
		if(mLocalPlayer == null)
		{
			if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer() != null)
			{
				mLocalPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetTransform();
				if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetSkills().GetSkill(SkillsType.RADAR_RANGE_ENLARGE) > 0)
					SetPowerUpRadar(true);
				else
					SetPowerUpRadar(false);
			}
			else
			{
				mLocalPlayer = null;
			}
		}
		// Without a local player only the capture-point step runs, so every other sprite not in
		// keyList is removed.
		if(mLocalPlayer != null	)
		{
			MovePlayerTo(mLocalPlayer.position);
			RotatePlayerTo(mLocalPlayer.eulerAngles.y);
		
			if(GameApp.GetInstance().GetGameMode().IsCoopMode())
			{
				// Last frame's partner keys are kept before the list is rebuilt, so a partner who
				// died this frame loses its sprite one frame later.
				foreach(string key in mRemotePlayerKeyList)
				{
					keyList.Add(key);
				}
				
				mRemotePlayerKeyList.Clear();
				
				List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
				foreach(RemotePlayer remotePlayer in remotePlayers)
				{
					// Dead partners and those who left the game are skipped; their sprites go once
					// their keys fall out of the list.
					if(remotePlayer != null && remotePlayer.State != Player.DEAD_STATE && !remotePlayer.HasLeavedGame())
					{
						m_UIMiniMap.ActivateSpriteIfNot(remotePlayer.GetChannelID().ToString(),"Partner");
						
						// Partners are clamped to the visible area except on the pause-menu copy,
						// which shows the whole map.
						MoveSpriteTo(remotePlayer.GetChannelID().ToString(),remotePlayer.GetTransform().position,!m_IsForPauseMenu);
						m_UIMiniMap.UpdateSpriteAngle(remotePlayer.GetChannelID().ToString(),remotePlayer.GetTransform().eulerAngles.y);
						
						mRemotePlayerKeyList.Add(remotePlayer.GetChannelID().ToString());
						if(!keyList.Contains(remotePlayer.GetChannelID().ToString()))
							keyList.Add(remotePlayer.GetChannelID().ToString());
					}
				}
			}
			
			//finding mission objectives
			List<RadarPoint> radarPoints = GameApp.GetInstance().GetGameWorld().GetRadarPointList();
			foreach(RadarPoint point in radarPoints)
			{
				// Tags not matched below leave type empty, and the sprite is still activated with
				// that empty type.
				string type = string.Empty;
				if(point.Tag.Equals(TagName.MISSION_DESTINATION))
					type = "QuestTarget";
				else if(point.Tag.Equals(TagName.MISSION_ENEMY_AREA))
					type = "QuestEnemyArea";
				else if(point.Tag.Equals(TagName.MISSION_PROTECTED_ITEM))
					type = "QuestProtect";
				else if(point.Tag.Equals(TagName.MISSION_BOMB))
					type = "QuestBomb";
				else if(point.Tag.Equals(TagName.MISSION_ENEMY_BASE))
					type = "QuestTarget";
				else if(point.Tag.Equals(TagName.PICKUP_VEHICLE))
					type = "PickupVehicle";
				else if(point.Tag.Equals(TagName.PVP_DOMINATION_POINT))
					type = "Point";
				else if(point.Tag.Equals(TagName.MISSION_ACTION_BOSS))
					type = "QuestBoss";
				
				if(type == "QuestEnemyArea")
				{
					MissionEnemiesAreaScript script = point.Transform.gameObject.GetComponent<MissionEnemiesAreaScript>();
					if(null != script)
					{
						// Converts the area radius to a map diameter: Distance 10, map width 400
						// and world width 800 give 10·2·400/800 = 10.
						float radius = script.Distance * 2 * m_UIMiniMap.GetMapSize().x/(m_WorldBottomRight.x - m_WorldTopLeft.x);
						m_UIMiniMap.ActivateSpriteIfNot(point.Key,type,radius);
					}
				}
				else
				{
					m_UIMiniMap.ActivateSpriteIfNot(point.Key,type);
				}
				
				// Builds the radar effect the first time a point key is seen.
				if(!mTargetEffectKeys.Contains(point.Key))
					AddTargetEffect(point.Key,point.Transform.position,point.NeedArrow);
				MoveSpriteTo(point.Key,point.Transform.position,!m_IsForPauseMenu);
				
				keyList.Add(point.Key);
			}
			
			//finding pickup points
			if(RandomPickUpManagerScript.instance != null)
			{
				List<DynamicPickUpScript> pickUpPoints = RandomPickUpManagerScript.instance.GetAvailablePickupPoints();
				foreach(DynamicPickUpScript pickUpPoint in pickUpPoints)
				{
					// The key combines pickup and item names, so a different item at the same
					// pickup gets a fresh sprite. Pickups are drawn unclamped.
					string key = pickUpPoint.name + pickUpPoint.GetItemScript().name;
					m_UIMiniMap.ActivateSpriteIfNot(key,"PickupPoint");
					
					MoveSpriteTo(key,pickUpPoint.GetItemScript().transform.position,false);
					keyList.Add(key);
				}

			}
			// find The Flag
			if(GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_CTF_TDM)
			{
				// The flag's position comes from a dropped flag object, the local carrier or a
				// remote carrier. Its sprite follows the team of the carrier or last carrier. "14"
				// remains when a dropped flag's last holder cannot be found.
				bool isFindFlag = false;
				Vector3 theFlagPos = Vector3.zero;
				string chooseRedOrBluePicture = "14";
				if(GameApp.GetInstance().GetGameWorld().FlagObject != null)
				{
					isFindFlag = true;
					theFlagPos = GameApp.GetInstance().GetGameWorld().FlagObject.transform.position;
					if(GameApp.GetInstance().GetGameWorld().LastFlagInPlayerID == GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetChannelID())
					{
						if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Team == TeamName.Blue)
						{
							chooseRedOrBluePicture = "13";
						}
						else
						{
							chooseRedOrBluePicture = "12";
						}
					}
					else
					{
						RemotePlayer player = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(GameApp.GetInstance().GetGameWorld().LastFlagInPlayerID);
						if(player != null)
						{
							if(player.Team == TeamName.Blue)
							{
								chooseRedOrBluePicture = "13";
							}
							else
							{
								chooseRedOrBluePicture = "12";
							}
						}
					}
				}
				else if(GameApp.GetInstance().GetGameWorld().FlagInPlayerID == GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetChannelID())
				{
					isFindFlag = true;
					theFlagPos = mLocalPlayer.position;
					if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer().Team == TeamName.Blue)
					{
						chooseRedOrBluePicture = "13";
					}
					else
					{
						chooseRedOrBluePicture = "12";
					}
				}
				else
				{
					RemotePlayer player = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(GameApp.GetInstance().GetGameWorld().FlagInPlayerID);
					if(player != null)
					{
						isFindFlag = true;
						theFlagPos = player.GetPosition();
						if(player.Team == TeamName.Blue)
						{
							chooseRedOrBluePicture = "13";
						}
						else
						{
							chooseRedOrBluePicture = "12";
						}
					}
				}
				if(isFindFlag)
				{
					m_UIMiniMap.ActivateSpriteIfNot("TheFlag","Flag");
					// Clamped to the visible area except on the bomb-streak and rebirth screens.
					MoveSpriteTo("TheFlag",theFlagPos,!IsForBombStreak && !IsForRebirth);
					keyList.Add("TheFlag");
					
					m_UIMiniMap.ActivateSpriteIfNot("TheFlagEffect","FlagEffect");
					MoveSpriteTo("TheFlagEffect",theFlagPos,!IsForBombStreak && !IsForRebirth);
					keyList.Add("TheFlagEffect");
					
					m_UIMiniMap.GetSprite("TheFlag").spriteName = chooseRedOrBluePicture;
				}
			}
			
			//rebirth
			if(IsForRebirth)
			{
				// A new key list each frame, so the snapping search only sees respawn sprites
				// drawn this frame.
				respawnPointsKeyList = new List<string>();
				Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
				// First rebirth frame: set the first pulse to start at timer 1, and collect
				// respawn-tagged objects whose names carry the player spawn prefix.
				if(!bRebirthInit)
				{
					rebirthAnimaStartTimer = 0;
					rebirthTimer = 1;
					bRebirthInit = true;
					// add respawn points
					respawnPoints.Clear();
					GameObject[] respawns = GameObject.FindGameObjectsWithTag(TagName.RESPAWN);
					foreach(GameObject respawn in respawns)
					{
						if(respawn.name.StartsWith(ObjectNamePrefix.PLAYER_SPAWN_POINT))
						{
							respawnPoints.Add(respawn);
						}
					}
				}
				
				// Outside the waiting state, rebirth state resets and the page is hidden. The
				// early return skips the remaining steps, including sprite removal, this frame.
				if(player.State != Player.WAIT_VS_REBIRTH_STATE)
				{
					rebirthAnimaStartTimer = 0f;
					rebirthTimer = 0;
					bRebirthInit = false;
					((HUDOnline)HUDBase.instance).HideRebirthPage();
					return;
				}
				
				// Key suffixes follow respawnPoints order, which GetNearestRespawnPointIndex later
				// maps back to an index.
				for(int i = 0;i < respawnPoints.Count; i ++)
				{
					string key = "RespawnPoint" + i;
					m_UIMiniMap.ActivateSpriteIfNot(key,"RespawnPoint");
					MoveSpriteTo(key,respawnPoints[i].transform.position,false);
					
					keyList.Add(key);
					respawnPointsKeyList.Add(key);
				}
				
				mRebirthMithril.text = StateRebirth.GetCurrentRebirthPrice().ToString();
				// Swaps the active rebirth button for the disabled one when mithril is below the
				// current price.
				if(player.GetUserState().GetMithril() < StateRebirth.GetCurrentRebirthPrice())
				{
					RebirthButton.SetActive(false);
					UnabledButton.SetActive(true);
				}
				else
				{
					RebirthButton.SetActive(true);
					UnabledButton.SetActive(false);
				}
				
				Timer uiTimer = player.GetRebirthTimer();
				float timer;
				float timeSpan = uiTimer.GetTimeSpan();
				// A new pulse starts when the span reaches the threshold. Between pulses the scale
				// is 1 plus the time since the pulse began, and alpha drops by the same amount.
				// Pulse start 2.0 and span 2.4 give scale 1.4 and alpha base−0.4. Outside VS the
				// number is (int)(6−2.4) = 3.
				if(timeSpan >= rebirthTimer)
				{
					rebirthAnimaStartTimer = timeSpan;
					rebirthTimer = timeSpan + 1f;
				}
				else
				{
					int checkcount = (int)(6 - timeSpan);
					if (m_Number != null)
					{
						if (GameApp.GetInstance().GetGameMode().IsVSMode())
						{
							m_Number.text = player.GetVSRebirthRemainingTime().ToString();
						}
						else
						{
							m_Number.text = checkcount.ToString();
						}
					}
					timer =  1f + (timeSpan - rebirthAnimaStartTimer);

					m_Number.gameObject.SetActive(true);
					m_Number.transform.localScale = new Vector3(mBaseScale.x * timer,mBaseScale.y * timer,1f);
					m_Number.color = new Color(mBaseColor.r,mBaseColor.g,mBaseColor.b,mBaseColor.a + 1f - timer);
				}

				// Screen depth of the rebirth button is computed once and reused to unproject
				// touches.
				if(!mPreCalcFinish)
				{
					Vector3 screenCoord = UICamera.currentCamera.WorldToScreenPoint(RebirthButton.transform.position);
					mPreCalcZ = screenCoord.z;
					mPreCalcFinish = true;
				}
				
				// Only touches strictly within 256 pixels of screen centre on both axes move the
				// selector.
				Vector2 touchToUIcoord = UICamera.lastTouchPosition - new Vector2(Screen.width/2,Screen.height/2);
				if(-256 < touchToUIcoord.x && touchToUIcoord.x < 256 && -256 < touchToUIcoord.y && touchToUIcoord.y < 256)
				{
					touchToUIcoord .x = Mathf.Clamp(touchToUIcoord.x,-256,256);
					touchToUIcoord .y = Mathf.Clamp(touchToUIcoord.y,-256,256);
					Vector3 mousePos = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(UICamera.lastTouchPosition.x,UICamera.lastTouchPosition.y,mPreCalcZ));
					
					string nearKey = string.Empty;
					float near = float.MaxValue;
					
					// The selector snaps to the respawn sprite nearest the touch by squared
					// distance; when no sprite is found it stays put.
					for(int i = 0; i < respawnPointsKeyList.Count; i ++)
					{
						if(m_UIMiniMap.GetSpriteWorldPosition(respawnPointsKeyList[i]) != null)
						{
							Vector3 deltaLength = m_UIMiniMap.GetSpriteWorldPosition(respawnPointsKeyList[i]).position - mousePos;
							float playerDistance = deltaLength.sqrMagnitude;
							if(playerDistance < near)
							{
								near = playerDistance;
								nearKey = respawnPointsKeyList[i];
							}
						}
					}
					
					if(nearKey != string.Empty)
					{
						mousePos = m_UIMiniMap.GetSpriteWorldPosition(nearKey).position;
						RebirthSelect.transform.position = mousePos;
					}
				}
				
				// The "Bomb" input sends OnClick to the rebirth button, so a controller can
				// confirm like a tap.
				if(Input.GetButtonUp("Bomb"))
				{
					RebirthButton.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if(IsForPVP)
			{
				// Opponents clamped at the last refresh are re-clamped every frame; the flag
				// clears once they fall back inside the visible area.
				List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
				foreach(RemotePlayer remotePlayer in remotePlayers)
				{
					if(remotePlayer != null)
					{
						int id = remotePlayer.GetChannelID();
						if(mIsRemotePlayerOutofRadar.ContainsKey(id) && mIsRemotePlayerOutofRadar[id] == true)
						{
							bool result = MoveSpriteTo(id.ToString(), remotePlayer.GetTransform().position, true);
							mIsRemotePlayerOutofRadar[id] = result;
						}
					}
				}
				
				// Under the disturb skill the scale control is hidden and opponent keys are not
				// re-added, so their sprites are removed and attack tracking pauses.
				if(GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetSkills().GetSkill(SkillsType.RADAR_DISTURB) > 0)
				{
					if(m_MapScale.gameObject.activeSelf)
					{
						m_MapScale.gameObject.SetActive(false);
					}
				}
				else
				{
					if(!m_MapScale.gameObject.activeSelf)
					{
						m_MapScale.gameObject.SetActive(true);
					}
					
					foreach(string key in mRemotePlayerKeyList)
					{
						keyList.Add(key);
					}

					CheckPlayerFired();
				}
			}
			else
			{
				// Outside PVP, enemies from the last scan stay listed until the next refresh.
				foreach(string key in mEnemyKeyList)
				{
					keyList.Add(key);
				}
			}
			
			// refresh enemies or remote player
			if(m_ScanningLine.tweenFactor > 0.75f && mIsRefreshEnemy)
			{
				mIsRefreshEnemy = false;
				
				if(IsForPVP)
				{
					// PVP refresh: both lists are rebuilt from the remote players alive now.
					mRemotePlayerKeyList.Clear();
					mIsRemotePlayerOutofRadar.Clear();
					List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
					foreach(RemotePlayer remotePlayer in remotePlayers)
					{
						if(remotePlayer != null && remotePlayer.State != Player.DEAD_STATE)
						{
							if(remotePlayer.IsSameTeam(GameApp.GetInstance().GetGameWorld().GetLocalPlayer()))
							{
								// A key already registered under another type is removed first, so
								// the activation creates a Partner sprite.
								if(m_UIMiniMap.HasKeyAndType(remotePlayer.GetChannelID().ToString(),"EnemyPlayer") || m_UIMiniMap.HasKeyAndType(remotePlayer.GetChannelID().ToString(),"QuestBoss") )
									m_UIMiniMap.RemoveSprite(remotePlayer.GetChannelID().ToString());
								m_UIMiniMap.ActivateSpriteIfNot(remotePlayer.GetChannelID().ToString(),"Partner");
								bool needRemember = MoveSpriteTo(remotePlayer.GetChannelID().ToString(),remotePlayer.GetTransform().position,!m_IsForPauseMenu);
								m_UIMiniMap.UpdateSpriteAngle(remotePlayer.GetChannelID().ToString(),remotePlayer.GetTransform().eulerAngles.y);
								
								mRemotePlayerKeyList.Add(remotePlayer.GetChannelID().ToString());
								if(!mIsRemotePlayerOutofRadar.ContainsKey(remotePlayer.GetChannelID()))
									mIsRemotePlayerOutofRadar.Add(remotePlayer.GetChannelID(),needRemember);
								else
									mIsRemotePlayerOutofRadar[remotePlayer.GetChannelID()] = needRemember;
								if(!keyList.Contains(remotePlayer.GetChannelID().ToString()))
									keyList.Add(remotePlayer.GetChannelID().ToString());
							}
							else
							{
								// An opponent is shown on the bomb or rebirth screen, in boss
								// mode, with local RADAR_ENHANCE, when it has RADAR_FOCUS, when it
								// is the local revenge target, or when it fired since the last
								// scan without RADAR_INVISIBLE. Otherwise its sprite is removed.
								if(IsForBombStreak
									|| IsForRebirth
									|| GameApp.GetInstance().GetGameMode().IsBossVSPlayer()
									|| GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetSkills().GetSkill(SkillsType.RADAR_ENHANCE) > 0 
									|| remotePlayer.GetSkills().GetSkill(SkillsType.RADAR_FOCUS) > 0
									|| GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetRevengePlayerId() == remotePlayer.GetChannelID()
									|| (remotePlayer.GetSkills().GetSkill(SkillsType.RADAR_INVISIBLE) <= 0 && mFiredRemotePlayerList.Contains(remotePlayer.GetChannelID().ToString())))
								{
									if(m_UIMiniMap.HasKeyAndType(remotePlayer.GetChannelID().ToString(),"Partner"))
										m_UIMiniMap.RemoveSprite(remotePlayer.GetChannelID().ToString());
									
									// In boss mode the boss is drawn with the QuestBoss type and
									// any EnemyPlayer sprite under its key is replaced.
									if(GameApp.GetInstance().GetGameMode().IsBossVSPlayer() && remotePlayer.IsBoss == true)
									{
										if(m_UIMiniMap.HasKeyAndType(remotePlayer.GetChannelID().ToString(),"EnemyPlayer"))
											m_UIMiniMap.RemoveSprite(remotePlayer.GetChannelID().ToString());
										m_UIMiniMap.ActivateSpriteIfNot(remotePlayer.GetChannelID().ToString(),"QuestBoss");
									}
									else
									{
										if(m_UIMiniMap.HasKeyAndType(remotePlayer.GetChannelID().ToString(),"QuestBoss"))
											m_UIMiniMap.RemoveSprite(remotePlayer.GetChannelID().ToString());
										m_UIMiniMap.ActivateSpriteIfNot(remotePlayer.GetChannelID().ToString(),"EnemyPlayer");
									}
									
									bool needRemember = MoveSpriteTo(remotePlayer.GetChannelID().ToString(),remotePlayer.GetTransform().position,!IsForBombStreak && !IsForRebirth);
									
									mRemotePlayerKeyList.Add(remotePlayer.GetChannelID().ToString());
									if(!mIsRemotePlayerOutofRadar.ContainsKey(remotePlayer.GetChannelID()))
										mIsRemotePlayerOutofRadar.Add(remotePlayer.GetChannelID(),needRemember);
									if(!keyList.Contains(remotePlayer.GetChannelID().ToString()))	
										keyList.Add(remotePlayer.GetChannelID().ToString());
									else
										mIsRemotePlayerOutofRadar[remotePlayer.GetChannelID()] = needRemember;
								}
								else
								{
									m_UIMiniMap.RemoveSprite(remotePlayer.GetChannelID().ToString());
								}
							}
						}
					}
					
					// Cleared so an opponent must fire again during the next sweep to stay
					// revealed.
					mFiredRemotePlayerList.Clear();
				}
				else
				{
					// Enemies in a playing or graveborn state get sprites; bosses pass 80 as the
					// size argument. All are drawn unclamped.
					mEnemyKeyList.Clear();
					Hashtable enemies = GameApp.GetInstance().GetGameWorld().GetEnemies();
					foreach(Enemy enemy in enemies.Values)
					{
						if(enemy != null)
						{
							if(enemy.InPlayingState() || enemy.GetState() == Enemy.GRAVEBORN_STATE)
							{
								if(Enemy.IsBoss(enemy.EnemyType))
									m_UIMiniMap.ActivateSpriteIfNot(enemy.Name,"Enemy",80);
								else
									m_UIMiniMap.ActivateSpriteIfNot(enemy.Name,"Enemy");	
								MoveSpriteTo(enemy.Name,enemy.GetTransform().position,false);
								mEnemyKeyList.Add(enemy.Name);
							}
						}
					}
				}			
			}
			else if(m_ScanningLine.tweenFactor < 0.75f && !mIsRefreshEnemy)
			{
				mIsRefreshEnemy = true;	
			}
			
			if(IsForBombStreak)
			{
				// While the bomb icon is shown, it follows touches within 256 pixels of screen
				// centre, unprojected at the bomb button's screen depth.
				if(BombIcon.activeSelf)
				{
					if(!mPreCalcFinish)
					{
						Vector3 screenCoord = UICamera.currentCamera.WorldToScreenPoint(BombButton.transform.position);
						mPreCalcZ = screenCoord.z;
						mPreCalcFinish = true;
					}
					Vector2 touchToUIcoord = UICamera.lastTouchPosition - new Vector2(Screen.width/2,Screen.height/2);
					if(-256 < touchToUIcoord.x && touchToUIcoord.x < 256 && -256 < touchToUIcoord.y && touchToUIcoord.y < 256)
					{
					
						touchToUIcoord .x = Mathf.Clamp(touchToUIcoord.x,-256,256);
						touchToUIcoord .y = Mathf.Clamp(touchToUIcoord.y,-256,256);
						Vector3 mousePos = new Vector3(UICamera.lastTouchPosition.x,UICamera.lastTouchPosition.y,mPreCalcZ);			

						BombIcon.transform.position = UICamera.currentCamera.ScreenToWorldPoint(mousePos);
					}
				}
				
				// The "Bomb" input fires at the icon's current spot, like tapping the bomb button.
				if(Input.GetButtonUp("Bomb"))
				{
					Bomb();
				}
			}
		}
		
		// Runs even without a local player and may add capture-effect keys before the removal
		// pass.
		SpecialForKOH_Domination(keyList);
		
		m_UIMiniMap.RemoveSpriteWithout(keyList);
		keyList.Clear();
		
		//	Boss模式更新剩余倒计时
		if(MutantTimeObj != null)
		{
			if(GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
			{
				// Boss mode is expected to carry a GiantBetrayalModeLogic as the world's battle
				// logic.
				GiantBetrayalModeLogic GBML = GameApp.GetInstance().GetGameWorld().VsBattleLogic as GiantBetrayalModeLogic;
				TimeLabel.text = GetMuntantMapTime(GBML.GetMatchRemainingTime());
			}
		}
	}
	
	/// <summary>
	/// Returns true only when clipping moved the sprite, meaning the point lies outside the visible
	/// area; with limited false it always returns false.
	/// </summary>
	bool MoveSpriteTo(string key,Vector3 point,bool limited)
	{
		Vector2 drawPos = TransformWorldPointToLocalPoint(point);
		Vector2 updatePos = drawPos;
		if(limited)
			updatePos = m_UIMiniMapViewClipping.LimitSpritePosInClipping(drawPos,m_MapScale.CurrScale());
		m_UIMiniMap.UpdateSpritePos(key,updatePos);
		if(updatePos != drawPos)
			return true;
		return false;
	}
	
	/// <summary>
	/// The clipping window follows the player's map position except on the pause-menu copy.
	/// </summary>
	void MovePlayerTo(Vector3 point)
	{
		Vector2 result = TransformWorldPointToLocalPoint(point);
		m_UIMiniMap.UpdateSpritePos(mLocalPlayerKey,result);
		if(!m_IsForPauseMenu)
			m_UIMiniMapViewClipping.MoveClippingTo(result);
	}
	
	void RotatePlayerTo(float angle)
	{
		m_UIMiniMap.UpdateSpriteAngle(mLocalPlayerKey,angle);
		if(!m_IsForPauseMenu)
			m_UIMiniMapViewClipping.RotateClippingTo(angle);
	}
	
	//將landscape的座標點轉換成radar的座標點
	Vector2 TransformWorldPointToLocalPoint(Vector3 worldPoint)
	{
		float Xprecent = (worldPoint.x - m_WorldTopLeft.x)/ (m_WorldBottomRight.x - m_WorldTopLeft.x);
		float Zprecent = (worldPoint.z - m_WorldTopLeft.z)/ (m_WorldBottomRight.z - m_WorldTopLeft.z);
		
		
		//要乘map縮放的比例
		float CentreX = ((m_UIMiniMap.GetMapSize().x))*Xprecent + m_UIMiniMap.GetMapTopLeftPoint().x;
		
		float CentreY = (m_UIMiniMap.GetMapTopLeftPoint().y) - ((m_UIMiniMap.GetMapSize().y))*Zprecent;
		
		return new Vector2(CentreX,CentreY);
	}
	
	/// <summary>
	/// Inverse of the world-to-map conversion; (0,75) in that example returns x 400 and z 150.
	/// </summary>
	Vector3 TransformLocalPointToWorldPoint(Vector2 localPoint)
	{
		float Xprecent = (localPoint.x - m_UIMiniMap.GetMapTopLeftPoint().x) / m_UIMiniMap.GetMapSize().x;
		float Zprecent = (m_UIMiniMap.GetMapTopLeftPoint().y - localPoint.y) / m_UIMiniMap.GetMapSize().y;
		
		float x = Xprecent * (m_WorldBottomRight.x - m_WorldTopLeft.x) + m_WorldTopLeft.x;
		float z = Zprecent * (m_WorldBottomRight.z - m_WorldTopLeft.z) + m_WorldTopLeft.z;
		
		float y = Global.FLOORHEIGHT;
		Vector3 up = Vector3.up;
		// Height comes from a downward ray starting at y 500 and reaching 1000 units against the
		// floor layer, or Global.FLOORHEIGHT when nothing is hit.
		Ray ray = new Ray(new Vector3(x,500,z),Vector3.down);
		RaycastHit hitInfo;
		if(Physics.Raycast(ray,out hitInfo,1000f,1 << PhysicsLayer.FLOOR))
		{
			y = hitInfo.point.y;
		}
		return new Vector3(x,y,z);
	}
	
	protected override void OnClickThumb(GameObject go)
	{
		base.OnClickThumb(go);
		// A panel tap cycles the map scale, reveals the bomb controls, or shows the rebirth
		// selector and stores the nearest respawn index at once.
		if(go.Equals(m_UIMiniMapPanel.gameObject))
		{
			m_MapScale.NextScale();
			
			if(IsForBombStreak)
			{
				BombIcon.SetActive(true);
				BombButton.SetActive(true);
			}
			if(IsForRebirth)
			{
				RebirthSelect.SetActive(true);
				
				SetRebirthPositionIndex();
			}
		}
		else if(go == BombButton)
		{
			Bomb();
		}
		else if(go == RebirthButton)
		{
			// The rebirth button stores the index again from the selector's current spot.
			SetRebirthPositionIndex();
		}
		else if(go == ExitButton && HUDBase.instance != null)
		{
			((HUDOnline)HUDBase.instance).HideRebirthPage();
			// Exit hides the rebirth page and sets StateRebirth.needShowRebithObj.
			StateRebirth.needShowRebithObj = true;
		}
		 
	}
	
	void SetRebirthPositionIndex()
	{
		Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
		localPlayer.SetNextRebirthIndex(GetNearestRespawnPointIndex());
	}
	
	/// <summary>
	/// Expects at least one collected respawn point, since element 0 is the default pick.
	/// </summary>
	int GetNearestRespawnPointIndex()
	{
		Vector3 worldPos = TransformLocalPointToWorldPoint(new Vector2(RebirthSelect.transform.localPosition.x,RebirthSelect.transform.localPosition.y));
		
		// count distance to each respawn point
		float nearerDis = float.MaxValue;
		int nearspt = 0;
		
		for(int i = 0; i < respawnPoints.Count; i ++)
		{
			Vector3 deltaLength =  respawnPoints[i].transform.position -  worldPos;
			float playerDistance = deltaLength.sqrMagnitude;
			if(playerDistance < nearerDis)
			{
				nearspt = i;
				nearerDis = playerDistance;
			}
		}

		// Maps the chosen point to its position in a fresh search of all respawn-tagged objects,
		// including those without the player prefix; IndexOf gives −1 if it is absent.
		List<GameObject> sortedRespawnPoints = new List<GameObject>(GameObject.FindGameObjectsWithTag(TagName.RESPAWN));
		
		return sortedRespawnPoints.IndexOf(respawnPoints[nearspt]);
	}
	
	void Bomb()
	{
		// The target is the world point under the icon's local position, found with
		// TransformLocalPointToWorldPoint.
		Vector3 worldPos = TransformLocalPointToWorldPoint(new Vector2(BombIcon.transform.localPosition.x,BombIcon.transform.localPosition.y));
		SpawnObjectRequest request;
		switch(BombType)
		{
		case AdvancedSkill.EMissleType.MISSLE:
			// The first request argument selects the spawn kind per missile type; this case passes
			// skill id 0, the others pass SkillId.
			request = new SpawnObjectRequest(2,worldPos,0);
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
		break;
		
		case AdvancedSkill.EMissleType.SLOW_MISSLE:
			request = new SpawnObjectRequest(4,worldPos,SkillId);
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
		break;
		
		case AdvancedSkill.EMissleType.RANDOM_MISSLE:
			List<Vector2> randomMissles = new List<Vector2>();
			// Offsets are polar pairs, radius up to BombRadius and angle up to 360. Each new one
			// is resampled until its law-of-cosines distance to every earlier offset is at least
			// 20.
			randomMissles.Add(new Vector2(Random.Range(0.0f,BombRadius),Random.Range(0.0f,360.0f)));
			for(int i = 1;i < 3; i ++)
			{
				bool isGoodRange = false;
				Vector2 thisMissle = Vector2.zero;
				while(!isGoodRange)
				{
					isGoodRange = true;
					thisMissle = new Vector2(Random.Range(0.0f,BombRadius),Random.Range(0.0f,360.0f));
					for(int j = 0; j < i;j ++)
					{
						Vector2 player = randomMissles[j];
						float distance = Mathf.Sqrt(Mathf.Pow(player.x,2) + Mathf.Pow(thisMissle.x,2) - 2 * randomMissles[j].x * thisMissle.x * Mathf.Cos(randomMissles[j].y - thisMissle.y));
						if(distance < 20)
						{
							isGoodRange = false;
						}
					}
				}
				randomMissles.Add(thisMissle);
			}
			foreach(Vector2 missle in randomMissles)
			{
				Vector3 missleWorld = worldPos + new Vector3(missle.x * Mathf.Cos(missle.y),0,missle.x * Mathf.Sin(missle.y));
				request = new SpawnObjectRequest(2,missleWorld,SkillId);
				GameApp.GetInstance().GetNetworkManager().SendRequest(request);
			}
		break;
		
		case AdvancedSkill.EMissleType.TRIPLE_MISSLE:
			request = new SpawnObjectRequest(5,worldPos,SkillId);
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
		break;
		}
		
		// Deactivating the object also runs OnDisable, which restores the icon's scale.
		base.gameObject.SetActive(false);
	}
	
	public void AddTargetEffect(string key, Vector3 position, bool NeedArrow)
	{
		// The pause-menu copy builds no effect and records no key, so the call repeats harmlessly
		// each frame.
		if(!m_IsForPauseMenu)
		{
			GameObject effectObj = Instantiate(TargetEffectTemplate) as UnityEngine.GameObject;
			effectObj.transform.parent = TargetEffects.transform;
			effectObj.transform.localPosition = Vector3.zero;
			effectObj.transform.localRotation = Quaternion.identity;
			effectObj.transform.localScale = Vector3.one;
			effectObj.GetComponent<RadarTargetEffect>().Init(key,position);
			
			if(NeedArrow)
			{
				GameObject obj = Instantiate(TargetIndication) as GameObject;
				obj.transform.parent = TargetEffects.transform;
				
				obj.GetComponent<IndicationEffect>().Init(key,position);
				// Points that need an arrow also get an indication registered with the game world
				// under the same key.
				GameApp.GetInstance().GetGameWorld().AddIndication(key,obj.GetComponent<IndicationEffect>());
			}
			
			GameApp.GetInstance().GetGameWorld().AddRadarEffect(key,effectObj.GetComponent<RadarTargetEffect>());
			mTargetEffectKeys.Add(key);
		}
	}
	
	/// <summary>
	/// Builds another effect for a key without recording it or registering it with the game world.
	/// </summary>
	public void RefreshTargetEffect(string key,Vector3 position)
	{
		GameObject effectObj = Instantiate(TargetEffectTemplate) as UnityEngine.GameObject;
		effectObj.transform.parent = TargetEffects.transform;
		effectObj.transform.localPosition = Vector3.zero;
		effectObj.transform.localRotation = Quaternion.identity;
		effectObj.transform.localScale = Vector3.one;
		effectObj.GetComponent<RadarTargetEffect>().Init(key,position);
	}
	
	private void CheckPlayerFired()
	{
		if(IsForPVP)
		{ 
			List<RemotePlayer> remotePlayers = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
			foreach(RemotePlayer remotePlayer in remotePlayers)
			{
				// Each attacking opponent's ID is added once per sweep.
				if(!mFiredRemotePlayerList.Contains(remotePlayer.GetChannelID().ToString()) && remotePlayer.isAttacking())
				{
					mFiredRemotePlayerList.Add(remotePlayer.GetChannelID().ToString());
				}
			}
		}
	}
	
	void SetPowerUpRadar(bool isPowerUp)
	{
		if(IsForPVP)
		{
			// 0.75 seconds against 1.5 doubles the sweep rate, so opponent markers refresh twice
			// as often.
			if(isPowerUp)
				m_ScanningLine.duration = 0.75f;
			else
				m_ScanningLine.duration = 1.5f;
			
			// The power-up scale is left alone on the bomb and rebirth screens.
			if(!IsForBombStreak && !IsForRebirth)
				m_MapScale.SetPowerUpScale(isPowerUp);
		}
	}
	
	public void SetBombIconRadius(float radius)
	{
		BombRadius = radius;
		// Multiplies the current scale; OnDisable divides the same factor back out.
		BombIcon.transform.localScale *= BombRadius;
	}
	
	//special for KOH and Domination, for the controlling
	public void SpecialForKOH_Domination(List<string> keyList)
	{
		if(GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_KOTH)
		{
			KOHPoint = ((KOTHModeLogic)GameApp.GetInstance().GetGameWorld().VsBattleLogic).GetPoint();
			
			if(KOHPoint != null)
			{
				TeamName capturingTeam = KOHPoint.GetCapturingTeam();
				// TeamCount means no team is capturing. Only while a capture runs are the effect
				// keys added, so otherwise their sprites are removed.
				if(capturingTeam != TeamName.TeamCount)
				{
					m_UIMiniMap.ActivateSpriteIfNot("PointEffect0","PointEffect");
					MoveSpriteTo("PointEffect0",KOHPoint.transform.position,!IsForBombStreak && !IsForRebirth);
					keyList.Add("PointEffect0");
					
					m_UIMiniMap.ActivateSpriteIfNot("PointEffect0d","PointEffectDelay");
					MoveSpriteTo("PointEffect0d",KOHPoint.transform.position,!IsForBombStreak && !IsForRebirth);
					keyList.Add("PointEffect0d");

					if(capturingTeam == TeamName.Blue)
					{
						m_UIMiniMap.GetSprite("PointEffect0").spriteName = "round";
						m_UIMiniMap.GetSprite("PointEffect0d").spriteName = "round1";
						
					}
					else if(capturingTeam == TeamName.Red)
					{
						m_UIMiniMap.GetSprite("PointEffect0").spriteName = "round2";
						m_UIMiniMap.GetSprite("PointEffect0d").spriteName = "round3";
					}
				}
			
				if(KOHPoint.isNeutral == true)
				{
					// The point sprite is expected to come from a PVP_DOMINATION_POINT radar point
					// keyed "Point0"; its image follows neutral, blue or other control.
					m_UIMiniMap.GetSprite("Point0").spriteName = "9";
				}
				else if(KOHPoint.GetController() == TeamName.Blue)
				{
					m_UIMiniMap.GetSprite("Point0").spriteName = "7";
				}
				else
					m_UIMiniMap.GetSprite("Point0").spriteName = "8";
			}
		}
		else if(GameApp.GetInstance().GetGameMode().ModePlay == Mode.Domination)
		{
			// The same capture handling as KOTH, repeated for the three points with index-suffixed
			// keys.
			for(int i = 0;i < 3;i ++)
			{
				DominationPoints[i] = ((DominationModeLogic)GameApp.GetInstance().GetGameWorld().VsBattleLogic).GetPoint(i);
				if(DominationPoints[i] != null)
				{
					TeamName capturingTeam = DominationPoints[i].GetCapturingTeam();
					if(capturingTeam != TeamName.TeamCount)
					{
						m_UIMiniMap.ActivateSpriteIfNot("PointEffect" + i,"PointEffect");
						MoveSpriteTo("PointEffect" + i,DominationPoints[i].transform.position,!IsForBombStreak && !IsForRebirth);
						keyList.Add("PointEffect" + i);
						
						m_UIMiniMap.ActivateSpriteIfNot("PointEffect" + i + "d","PointEffectDelay");
						MoveSpriteTo("PointEffect" + i + "d",DominationPoints[i].transform.position,!IsForBombStreak && !IsForRebirth);
						keyList.Add("PointEffect" + i + "d");

						if(capturingTeam == TeamName.Blue)
						{
							m_UIMiniMap.GetSprite("PointEffect" + i).spriteName = "round";
							m_UIMiniMap.GetSprite("PointEffect" + i + "d").spriteName = "round1";
							
						}
						else if(capturingTeam == TeamName.Red)
						{
							m_UIMiniMap.GetSprite("PointEffect" + i).spriteName = "round2";
							m_UIMiniMap.GetSprite("PointEffect" + i + "d").spriteName = "round3";
						}
					}
					
					if(DominationPoints[i].isNeutral == true)
					{
						m_UIMiniMap.GetSprite("Point" + i).spriteName = "9";
					}
					else if(DominationPoints[i].GetController() == TeamName.Blue)
					{
						m_UIMiniMap.GetSprite("Point" + i).spriteName = "7";
					}
					else
						m_UIMiniMap.GetSprite("Point" + i).spriteName = "8";
				}
			}
		}
		
	}
	
	//root隐藏雷达
	public void DisturbRadarByStory()
	{
		// Hides the map container; no code here shows it again.
		if (m_MapContainer.activeSelf == true)
		{
			m_MapContainer.SetActive (false);
		}
	}
	
	public string GetMuntantMapTime(float restSeconds)
	{
		string result = string.Empty;
		
		// Rounds up, so 125.2 becomes 126 and formats as "02:06". Minutes are not capped, and "OT"
		// appears only from −1 down, since −0.5 rounds to 0.
		int secondsPass = Mathf.CeilToInt(restSeconds);
		if(secondsPass < 0)
			return "OT";
		
		int minute = secondsPass / 60;
		result = (minute < 10 ? ("0" + minute) : (minute.ToString()));
		result += ":";
		
		int second = secondsPass % 60;
		result += (second < 10 ? ("0" + second) : (second.ToString()));
		
		return result;
	}
}
