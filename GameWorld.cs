/*
 * The world of the level being played. The level to load next and its kind wait in the statics
 * for the loading scene; a boss level takes the players its pre-boss level carried over. Online,
 * the room's seats are its players (team by seat), a VS room's mode logic runs, and the master
 * tells the server when the room's win rule is met: the time, in minutes, or a score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameWorld
{
	/// <summary>
	/// LoadLevel stores these statically before switching to the loading scene, so they outlive the
	/// scene change.
	/// </summary>
	public static string NextLevel = string.Empty;
	public static ELevelType NextLevelType;

	public GameWorld()
	{
	}

	/// <summary>
	/// Static switch that EnemySpawnScript checks before each spawn. Init turns it on and
	/// OnMainMissionFinished turns it off.
	/// </summary>
	public static bool sCanSpawnEnemy = true;
	/// <summary>
	/// Holds the last result of FindEnemyTarget; each search resets it to null first.
	/// </summary>
	public static GameUnit ResultTarget;
	public static string RESULT_UI_PATH = "UI/Menu/Result/Prefab/ResultPage";
	public static string PVP_RESULT_UI_PATH = "UI/Menu/Result/Prefab/PVPResultPage";
	public static string COOP_RESULT_UI_PATH = "UI/Menu/Result/Prefab/CoopResultPage";
	public static string PLAYER_SPAWN_POINT = "PlayerSpawnPoint";
	public static string LOADING_SCENE = "Loading";
	public static float PICKUP_DISTANCE = 1.5f;

	public VsModeLogic VsBattleLogic;
	public BattleInfo BattleInfo = new BattleInfo();
	public SwVoidGetRewardResponseData VoidRewardData;
	public VSClock MissionClock;
	public VSClock FlagClock;
	public GameObject FlagObject;
	public int FlagInPlayerID = -1;
	public int LastFlagInPlayerID = -1;
	public int TotalEnemyKilled;
	public int DifficultyLevel;
	public int BossTotalDamage;
	public int BossTotalHp;
	/// <summary>
	/// Number of players the boss is scaled for. It stays 1 offline; online, Init sets it to the
	/// remote players plus the local one.
	/// </summary>
	public int PlayerCountForBoss = 1;
	public int EnemyID;
	public int OnlineBossGold;
	public int OnlineBossMithril;
	public bool Exit;
	public bool FirstChallenge;
	public bool StartSpawnEnemy = true;
	public Dictionary<int, TwinBlockInfo> twinBlockDic = new Dictionary<int, TwinBlockInfo>();

	protected GameState mState = GameState.Playing;
	/// <summary>
	/// Lets the result page open only once per world, however often a win or lose state is set.
	/// </summary>
	protected bool mResultOpened;
	protected bool mFirstComplete;
	protected bool mVSGameEndSent;
	protected LocalPlayer mLocalPlayer;
	protected List<RemotePlayer> mRemotePlayers = new List<RemotePlayer>();
	protected List<Robot> mRobots = new List<Robot>();
	/// <summary>
	/// Enemies keyed by object name, which SpawnEnemy sets to "E_" plus the enemy id.
	/// </summary>
	protected Hashtable mEnemies = new Hashtable();
	protected List<ShieldScript> mShields = new List<ShieldScript>();
	protected List<ProtectedItem> mProtectedItems = new List<ProtectedItem>();
	protected List<RadarPoint> mRadarPoints = new List<RadarPoint>();
	protected Dictionary<string, IndicationEffect> mIndications = new Dictionary<string, IndicationEffect>();
	protected Dictionary<string, RadarTargetEffect> mRadarEffects = new Dictionary<string, RadarTargetEffect>();
	protected Dictionary<string, DestructibleObjectScript> mDestructibles = new Dictionary<string, DestructibleObjectScript>();
	protected List<ItemScript> mItems = new List<ItemScript>();
	/// <summary>
	/// Shared enemy state objects, filled in Init and looked up by id.
	/// </summary>
	protected Dictionary<EEnemyStateID, EnemyState> mEnemyStates = new Dictionary<EEnemyStateID, EnemyState>();
	protected List<string> mLootEffects = new List<string>();
	protected ThirdPersonStandardCameraScript mCamera;
	protected ObjectPool mDeadBodyPool;
	protected ObjectPool mHitBloodPool;
	protected BossCoop mBossCoop;
	/// <summary>
	/// Next pickup id. TryCreatePickUp post-increments it and CreatePickUp stores it on the item.
	/// </summary>
	protected short mPickUpSequenceID;

	public GameState State
	{
		get
		{
			return mState;
		}
	}

	public void SetGameState(GameState gameState)
	{
		mState = gameState;
		// Any state is stored, but only the first win or lose state opens the result page and
		// stops the mission clock at its end. Online, that first result also uploads scores unless
		// Exit is set.
		if ((gameState == GameState.GameOverUIWin || gameState == GameState.GameOverUILose) && !mResultOpened)
		{
			mResultOpened = true;
			if (MissionClock != null)
			{
				MissionClock.StopAtEnd();
			}
			OpenResultUI();
			if (!GameApp.GetInstance().GetGameMode().IsSingle() && !Exit)
			{
				SubmitBattleScores();
			}
		}
	}

	protected void OpenResultUI()
	{
		GameMode gameMode = GameApp.GetInstance().GetGameMode();
		// VS mode picks the PVP page, other online modes the co-op page, and single play the plain
		// result page.
		Object.Instantiate(Resources.Load(gameMode.IsVSMode() ? PVP_RESULT_UI_PATH : (gameMode.IsCoopMode() ? COOP_RESULT_UI_PATH : RESULT_UI_PATH)));
	}

	public static void LoadLevel(string levelName, ELevelType eLevelType)
	{
		NextLevel = levelName;
		NextLevelType = eLevelType;
		// Only the loading scene is loaded here; the target level reaches it through the statics.
		Application.LoadLevel(LOADING_SCENE);
	}

	/// <summary>
	/// Resets the state and the spawn switch, registers the shared enemy states and loot effects,
	/// and makes sure the effect pool, the enemy spawner and a main camera with its third-person
	/// script exist. It then places the local player and sets up either VS logic or the mission. It
	/// spawns the SwVoid and, offline with a partner, a partner robot. It ends by telling the level
	/// manager that loading has finished.
	/// </summary>
	public void Init()
	{
		mState = GameState.Playing;
		sCanSpawnEnemy = true;
		mEnemyStates[EEnemyStateID.IDLE] = Enemy.IDLE_STATE;
		mEnemyStates[EEnemyStateID.ATTACK] = Enemy.ATTACK_STATE;
		mEnemyStates[EEnemyStateID.CATCHING] = Enemy.CATCHING_STATE;
		mEnemyStates[EEnemyStateID.BLACKHOLE] = Enemy.BLACK_HOLE_STATE;
		mEnemyStates[EEnemyStateID.STUN] = Enemy.STUN_STATE;
		mEnemyStates[EEnemyStateID.BOSS_RAGE] = EnemyBoss.BOSS_RAGE_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_ATTACK01] = Slasher.SLASHER_ATTACK01_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_ATTACK02] = Slasher.SLASHER_ATTACK02_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_ATTACK03] = Slasher.SLASHER_ATTACK03_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_DASH01] = Slasher.SLASHER_DASH01_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_RANGE01] = Slasher.SLASHER_RANGE01_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_RANGE02] = Slasher.SLASHER_RANGE02_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_WEAPON_GET_DASH01] = Slasher.SLASHER_WEAPON_GET_DASH01_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_WEAPON_RUN] = Slasher.SLASHER_WEAPON_RUN_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_WEAPON_ATTACK01] = Slasher.SLASHER_WEAPON_ATTACK01_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_WEAPON_ATTACK02] = Slasher.SLASHER_WEAPON_ATTACK02_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_WEAPON_DASH01] = Slasher.SLASHER_WEAPON_DASH01_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_WEAPON_RANGE01] = Slasher.SLASHER_WEAPON_RANGE01_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_WEAPON_DROP] = Slasher.SLASHER_WEAPON_DROP_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_WEAPON_WAVE] = Slasher.SLASHER_WEAPON_WAVE_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_WEAPON_BLADE] = Slasher.SLASHER_WEAPON_BLADE_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_STEPBACK] = Slasher.SLASHER_STEPBACK_STATE;
		mEnemyStates[EEnemyStateID.SLASHER_WEAPON_STEPBACK] = Slasher.SLASHER_WEAPON_STEPBACK_STATE;
		mLootEffects.Add(EffectName.CASH_LOOT);
		mLootEffects.Add(EffectName.ENERGY_LOOT);
		mLootEffects.Add(EffectName.HP_LOOT);

		// These scene objects are created only when missing, so a scene that already has them
		// keeps its own.
		if (GameObject.Find("_EffectRoot") == null)
		{
			new GameObject("_EffectRoot").AddComponent<EffectPool>();
		}
		if (EnemySpawnScript.Instance == null)
		{
			new GameObject("_EnemySpawn").AddComponent<EnemySpawnScript>();
		}
		Camera camera = Camera.main;
		if (camera == null)
		{
			GameObject cameraObject = new GameObject("Main Camera");
			cameraObject.tag = "MainCamera";
			camera = cameraObject.AddComponent<Camera>();
		}
		mCamera = camera.GetComponent<ThirdPersonStandardCameraScript>();
		if (mCamera == null)
		{
			mCamera = camera.gameObject.AddComponent<ThirdPersonStandardCameraScript>();
		}

		// A player left in GlobalData is taken over together with the remote player list, and the
		// slot is cleared so it is used once. Otherwise a fresh local player is made and, online,
		// built from the room's seats.
		mLocalPlayer = GlobalData.GetInstance().mPlayer;
		if (mLocalPlayer != null)
		{
			GlobalData.GetInstance().mPlayer = null;
			mRemotePlayers = GlobalData.GetInstance().RemotePlayerList;
			mLocalPlayer.InitWeapons();
			mLocalPlayer.SetState(Player.IDLE_STATE);
		}
		else
		{
			mLocalPlayer = new LocalPlayer();
			mLocalPlayer.Init();
			if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
			{
				InitRoomPlayers();
			}
		}
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			// Counted after the players are set, e.g. three remote players give 4.
			PlayerCountForBoss = mRemotePlayers.Count + 1;
		}
		GameObject spawnPoint = GameObject.Find(PLAYER_SPAWN_POINT);
		if (spawnPoint != null)
		{
			mLocalPlayer.SetPosition(spawnPoint.transform.position);
			mLocalPlayer.GetTransform().rotation = spawnPoint.transform.rotation;
		}

		if (GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			VsBattleLogic = CreateVsModeLogic(GameApp.GetInstance().GetGameMode().ModePlay);
			if (VsBattleLogic != null)
			{
				VsBattleLogic.Init();
			}
			if (GameApp.GetInstance().GetGameMode().IsUsePvpCustomizeMode())
			{
				// Modes that use PVP customize put every player into the loadout state; Giant
				// Betrayal skips this.
				mLocalPlayer.SetState(Player.VS_INIT_LOADOUT_STATE);
				foreach (RemotePlayer player in mRemotePlayers)
				{
					player.SetState(Player.VS_INIT_LOADOUT_STATE);
				}
			}
		}
		else
		{
			if (!MissionManager.GetInstance().IsInited())
			{
				MissionManager.GetInstance().Init();
			}
			MissionManager.GetInstance().LevelInit();
		}
		TrySpawnSwVoid(mLocalPlayer);
		OnlineFriend partner = GlobalData.GetInstance().Partner;
		if (GameApp.GetInstance().GetGameMode().IsSingle() && partner != null)
		{
			CreateRobot(partner);
			// Takes one from the partner's remaining count, so the partner's id must already be a
			// key in that dictionary.
			GameApp.GetInstance().GetUserState().GetFriendRemainDictionary()[partner.GetUserId()]--;
		}
		GameApp.GetInstance().GetLevelManager().OnLoadingFinished();
	}

	/// <summary>
	/// Runs players, robots and enemies each frame, then pickups and VS logic. The lists are copied
	/// first so units can be added or removed while they run.
	/// </summary>
	public void Loop(float deltaTime)
	{
		if (mLocalPlayer != null)
		{
			mLocalPlayer.Loop(deltaTime);
		}
		foreach (RemotePlayer player in mRemotePlayers.ToArray())
		{
			player.Loop(deltaTime);
		}
		foreach (Robot robot in mRobots.ToArray())
		{
			// Destroyed robots are dropped from the list, except the partner type, which keeps
			// running its Loop.
			if (robot.Destroyed && robot.GetRobotType() != ERobotType.XIAOHUOBAN)
			{
				mRobots.Remove(robot);
			}
			else
			{
				robot.Loop(deltaTime);
			}
		}
		// The Hashtable values are copied first because changing the table while enumerating it
		// throws, and DoLogic may spawn or remove enemies.
		List<Enemy> enemies = new List<Enemy>();
		foreach (Enemy enemy in mEnemies.Values)
		{
			enemies.Add(enemy);
		}
		foreach (Enemy enemy in enemies)
		{
			// Enemies whose object is gone stay in the table but are skipped.
			if (enemy.GetObject() != null)
			{
				enemy.DoLogic(deltaTime);
			}
		}
		CheckPickUp();
		if (VsBattleLogic != null)
		{
			VsBattleLogic.Update();
		}
		// Only the master sends the end request, and mVSGameEndSent limits it to one send per
		// world.
		if (GameApp.GetInstance().GetGameMode().IsVSMode() && Lobby.GetInstance().IsMasterPlayer && !mVSGameEndSent && IsVSGameOver())
		{
			mVSGameEndSent = true;
			GameApp.GetInstance().GetNetworkManager().SendRequest(new VSGameEndRequest());
		}
		if (!GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			MissionManager.GetInstance().Update();
		}
	}

	protected void InitRoomPlayers()
	{
		RoomPlayer[] seats = Lobby.GetInstance().CurrentRoom.seats;
		// The seat index doubles as seat id. Even seats go to team 0 and odd seats to team 1, e.g.
		// seat 3 gives 3 % 2 = 1.
		for (byte i = 0; i < seats.Length; i++)
		{
			if (seats[i] == null)
			{
				continue;
			}
			// The local player's own seat sets its channel, seat and team; every other occupied
			// seat creates a remote player.
			Player player = mLocalPlayer;
			if (seats[i].ChannelId != Lobby.GetInstance().GetChannelID())
			{
				RemotePlayer remotePlayer = new RemotePlayer();
				remotePlayer.channelID = seats[i].ChannelId;
				remotePlayer.Init();
				remotePlayer.Name = seats[i].getPlayerName();
				remotePlayer.GetUserState().SetOnlineUserId(seats[i].AccountId);
				remotePlayer.GetUserState().SetOnlineRegisted(seats[i].GetIsRegisted());
				OnlinePlayer onlinePlayer = new OnlinePlayer();
				onlinePlayer.SetExp(seats[i].EXP);
				remotePlayer.GetUserState().SetOnlinePlayer(onlinePlayer);
				remotePlayer.GetUserState().InitRank();
				mRemotePlayers.Add(remotePlayer);
				player = remotePlayer;
			}
			player.channelID = seats[i].ChannelId;
			player.seatID = i;
			player.Team = (TeamName)(i % 2);
		}
	}

	/// <summary>
	/// Only KOTH, Domination and Giant Betrayal have mode logic. Other VS modes get null, which
	/// Init and Loop skip.
	/// </summary>
	protected static VsModeLogic CreateVsModeLogic(Mode mode)
	{
		switch (mode)
		{
		case Mode.VS_KOTH:
			return new KOTHModeLogic();
		case Mode.Domination:
			return new DominationModeLogic();
		case Mode.GIANT_BETRAYAL:
			return new GiantBetrayalModeLogic();
		}
		return null;
	}

	/// <summary>
	/// WinValue 0 means there is no end condition. Under a time rule WinValue is minutes, so 10
	/// ends the game at 600 seconds on the lobby clock. Under the score rule (IsScoreWinCondition
	/// 1), either the top player score or the higher team score reaching WinValue ends it.
	/// </summary>
	protected bool IsVSGameOver()
	{
		Lobby lobby = Lobby.GetInstance();
		if (lobby.WinValue == 0)
		{
			return false;
		}
		if (lobby.IsScoreWinCondition != 1)
		{
			return lobby.GetVSClock().GetCurrentTimeSeconds() >= lobby.WinValue * 60;
		}
		return BattleInfo.TopScore.score >= lobby.WinValue || Mathf.Max(BattleInfo.TeamScores[0], BattleInfo.TeamScores[1]) >= lobby.WinValue;
	}

	public void LateLoop(float deltaTime)
	{
		// The result page is updated every late frame after the game ends, while it exists.
		if ((mState == GameState.GameOverUIWin || mState == GameState.GameOverUILose) && ResultPageUI.mInstance != null)
		{
			ResultPageUI.mInstance.OnUpdate();
		}
	}

	/// <summary>
	/// While the local player is in a playing state, picks up every active item within
	/// PICKUP_DISTANCE. The distance is compared squared, so 1.5 becomes 2.25. The list is copied
	/// so items can be removed during the loop.
	/// </summary>
	protected void CheckPickUp()
	{
		if (mLocalPlayer == null || !mLocalPlayer.InPlayingState())
		{
			return;
		}
		foreach (ItemScript item in mItems.ToArray())
		{
			// A destroyed ItemScript compares equal to null in Unity, so destroyed items are
			// pruned here.
			if (item == null)
			{
				mItems.Remove(item);
				continue;
			}
			if (!item.gameObject.activeSelf || (item.transform.position - mLocalPlayer.GetPosition()).sqrMagnitude > PICKUP_DISTANCE * PICKUP_DISTANCE)
			{
				continue;
			}
			// The item leaves the list before the pickup runs, so it cannot be taken twice. It is
			// hidden rather than destroyed.
			mItems.Remove(item);
			mLocalPlayer.OnPickUp(item.itemType, item.param1, item.param2);
			if (item.pickUpPoint != null)
			{
				item.pickUpPoint.ItemPickUp();
			}
			item.gameObject.SetActive(false);
		}
	}

	public LocalPlayer GetLocalPlayer()
	{
		return mLocalPlayer;
	}

	public List<RemotePlayer> GetRemotePlayers()
	{
		return mRemotePlayers;
	}

	/// <summary>
	/// Matches the id against each remote player's channel id.
	/// </summary>
	public RemotePlayer GetRemotePlayerByUserID(int userID)
	{
		foreach (RemotePlayer player in mRemotePlayers)
		{
			if (player.GetChannelID() == userID)
			{
				return player;
			}
		}
		return null;
	}

	public bool RemotePlayerExists(int playerID)
	{
		return GetRemotePlayerByUserID(playerID) != null;
	}

	public void RemoveRemotePlayer(int playerID)
	{
		RemotePlayer player = GetRemotePlayerByUserID(playerID);
		if (player != null)
		{
			mRemotePlayers.Remove(player);
			if (player.GetObject() != null)
			{
				Object.Destroy(player.GetObject());
			}
		}
	}

	/// <summary>
	/// Checks the local player first, then the remote players.
	/// </summary>
	public Player GetPlayerByUserID(int userID)
	{
		if (mLocalPlayer != null && mLocalPlayer.GetChannelID() == userID)
		{
			return mLocalPlayer;
		}
		return GetRemotePlayerByUserID(userID);
	}

	public Player GetPlayerBySeatID(byte seatID)
	{
		if (mLocalPlayer != null && mLocalPlayer.GetSeatID() == seatID)
		{
			return mLocalPlayer;
		}
		foreach (RemotePlayer player in mRemotePlayers)
		{
			if (player.GetSeatID() == seatID)
			{
				return player;
			}
		}
		return null;
	}

	public int GetPlayingPlayerCount()
	{
		int count = mLocalPlayer != null && mLocalPlayer.InPlayingState() ? 1 : 0;
		foreach (RemotePlayer player in mRemotePlayers)
		{
			if (player.InPlayingState())
			{
				count++;
			}
		}
		return count;
	}

	public ThirdPersonStandardCameraScript GetCamera()
	{
		return mCamera;
	}

	public ObjectPool GetEffectPool(EffectPoolType type)
	{
		return EffectPool.GetInstance().GetEffectPool(type);
	}

	public ObjectPool GetDeadBodyPool(EnemyType enemyType)
	{
		// Created on the first call and returned unchanged on later calls.
		if (mDeadBodyPool == null)
		{
			mDeadBodyPool = new ObjectPool();
			mDeadBodyPool.Init("DeadBody", Resources.Load(EffectName.DEAD_BLOOD_GREEN) as GameObject, 1, 10.0f);
		}
		return mDeadBodyPool;
	}

	public ObjectPool GetHitBloodPool()
	{
		if (mHitBloodPool == null)
		{
			mHitBloodPool = new ObjectPool();
			mHitBloodPool.Init("HitBlood", Resources.Load(EffectName.DEAD_BLOOD_RED) as GameObject, 1, 1.0f);
		}
		return mHitBloodPool;
	}

	public Hashtable GetEnemies()
	{
		return mEnemies;
	}

	public Enemy GetEnemyByID(string name)
	{
		// Returns null for an unknown name, since the Hashtable indexer gives null for a missing
		// key.
		return mEnemies[name] as Enemy;
	}

	public void AddEnemy(string name, Enemy enemy)
	{
		// Assigning by key replaces any enemy already stored under the same name.
		mEnemies[name] = enemy;
	}

	public EnemyState GetEnemyState(EEnemyStateID enemyStateId)
	{
		EnemyState state;
		// Returns null for an id that Init did not register.
		mEnemyStates.TryGetValue(enemyStateId, out state);
		return state;
	}

	public bool CanSpawnEnemy()
	{
		return sCanSpawnEnemy;
	}

	public void ToggleSpawnEnemySwitch()
	{
		sCanSpawnEnemy = !sCanSpawnEnemy;
	}

	/// <summary>
	/// Builds an enemy of the given type from the prefab for the quality level, or from an empty
	/// object when the prefab is missing. It makes sure the object has a CharacterController and an
	/// Animation and puts it on the enemy layer. It then registers the enemy under "E_" plus its
	/// id; reusing an id replaces the earlier entry.
	/// </summary>
	public Enemy SpawnEnemy(EnemyType enemyType, short enemyID, Vector3 position, bool elite, bool isBoss, int playerCount, int difficultyUp)
	{
		Enemy enemy = CreateEnemyByType(enemyType);
		GameObject prefab = Resources.Load("Enemy/" + Global.QUALITY_LEVEL_1 + "/" + enemyType.ToString()) as GameObject;
		GameObject go = prefab != null ? Object.Instantiate(prefab, position, Quaternion.identity) as GameObject : new GameObject(enemyType.ToString());
		// Set explicitly so that the empty-object fallback also starts at the spawn point.
		go.transform.position = position;
		if (go.GetComponent<CharacterController>() == null)
		{
			go.AddComponent<CharacterController>();
		}
		if (go.GetComponent<Animation>() == null)
		{
			go.AddComponent<Animation>();
		}
		go.layer = PhysicsLayer.ENEMY;
		enemy.EnemyType = enemyType;
		enemy.IsElite = elite;
		enemy.PlayerCount = playerCount;
		enemy.DifficultLevel = difficultyUp;
		// Type, elite, player count and difficulty are assigned before Init, while the id and name
		// are assigned only after Init and the nav mesh agent.
		enemy.Init(go);
		enemy.CreateNavMeshAgent();
		enemy.EnemyID = enemyID;
		go.name = "E_" + enemyID;
		enemy.Name = go.name;
		AddEnemy(go.name, enemy);
		return enemy;
	}

	/// <summary>
	/// Any type without a case becomes a Stalker.
	/// </summary>
	protected static Enemy CreateEnemyByType(EnemyType enemyType)
	{
		switch (enemyType)
		{
		case EnemyType.SCORPION:
			return new Tacorlion();
		case EnemyType.TANK:
			return new Tank();
		case EnemyType.MYTH370:
			return new Myth370();
		case EnemyType.DEMSTER:
			return new Demster();
		case EnemyType.SPECIAL_SLASHER:
			return new SpecialSlasher();
		case EnemyType.SLASHER:
			return new Slasher();
		case EnemyType.DEAD_EYE:
			return new DeadEye();
		case EnemyType.FROST_STONE:
			return new FrostStone();
		case EnemyType.CRIMSON_QUEEN:
			return new CrimsonQueen();
		case EnemyType.CERBERLISK:
			return new Cerberlisk();
		}
		return new Stalker();
	}

	public static EnemyBoss SpawnBoss(EnemyType bossType, int index, Vector3 position)
	{
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		// Boss ids are ENEMY_SPAWN_ID_OFFSET[5] plus the index, cut to a short. The as cast gives
		// null when the spawned enemy is not an EnemyBoss, and the HP and gold totals are then
		// left unchanged.
		EnemyBoss boss = world.SpawnEnemy(bossType, (short)(Global.ENEMY_SPAWN_ID_OFFSET[5] + index), position, false, true, world.PlayerCountForBoss, world.DifficultyLevel) as EnemyBoss;
		if (boss != null)
		{
			world.BossTotalHp += boss.MaxHp;
			world.OnlineBossGold += boss.GetLootCash();
		}
		return boss;
	}

	public static GameUnit FindEnemyTarget(GameUnit leader, bool checkAngle, float radius)
	{
		return FindEnemyTarget(leader.GetTransform(), checkAngle, radius, 360.0f, false);
	}

	public static GameUnit FindEnemyTarget(GameUnit leader, bool checkAngle, float radius, float angle)
	{
		return FindEnemyTarget(leader.GetTransform(), checkAngle, radius, angle, false);
	}

	public static GameUnit FindEnemyTarget(GameUnit leader, bool checkAngle, float radius, float angle, bool checkRay)
	{
		return FindEnemyTarget(leader.GetTransform(), checkAngle, radius, angle, checkRay);
	}

	public static GameUnit FindEnemyTarget(GameObject center, float radius, float angle)
	{
		return FindEnemyTarget(center.transform, true, radius, angle, false);
	}

	public static GameUnit FindEnemyTarget(GameObject center, float radius, float angle, bool checkRay)
	{
		return FindEnemyTarget(center.transform, true, radius, angle, checkRay);
	}

	/// <summary>
	/// Finds the nearest enemy in a playing state within radius of center. An optional cone of
	/// angle degrees around center's forward allows half the angle on each side, so 90 gives 45
	/// each way, and 360 or more disables it. An optional check keeps only enemies a ray from one
	/// unit above center can hit. Returns null when none qualifies.
	/// </summary>
	protected static GameUnit FindEnemyTarget(Transform center, bool checkAngle, float radius, float angle, bool checkRay)
	{
		ResultTarget = null;
		// Squared distances avoid square roots. Starting at radius squared with a strict
		// comparison means an enemy exactly at radius is not picked.
		float minDistance = radius * radius;
		foreach (Enemy enemy in GameApp.GetInstance().GetGameWorld().GetEnemies().Values)
		{
			if (!enemy.InPlayingState() || enemy.GetTransform() == null)
			{
				continue;
			}
			Vector3 offset = enemy.GetPosition() - center.position;
			if (checkAngle && angle < 360.0f && Vector3.Angle(center.forward, offset) > angle * 0.5f)
			{
				continue;
			}
			if (checkRay && !enemy.UnitCanBeHitByRay(center.position + Vector3.up, radius))
			{
				continue;
			}
			if (offset.sqrMagnitude < minDistance)
			{
				minDistance = offset.sqrMagnitude;
				ResultTarget = enemy;
			}
		}
		return ResultTarget;
	}

	/// <summary>
	/// Picks an index with chance proportional to its weight. For {1, 3} the total is 4; a roll of
	/// 2.5 is not below 1 and drops to 1.5, which is below 3, so index 1 is returned. A roll that
	/// falls through returns the last index, and an empty array returns -1.
	/// </summary>
	public static int GetRandomIndex(float[] chances)
	{
		float total = 0;
		foreach (float chance in chances)
		{
			total += chance;
		}
		float value = Random.Range(0.0f, total);
		for (int i = 0; i < chances.Length; i++)
		{
			if (value < chances[i])
			{
				return i;
			}
			value -= chances[i];
		}
		return chances.Length - 1;
	}

	public static T GetComponent<T>(GameObject obj) where T : Component
	{
		return obj.GetComponent<T>();
	}

	public static void TryCreatePickUp(LootType lootType, Vector3 pos, float param1, float param2, DynamicPickUpScript point)
	{
		GameWorld world = GameApp.GetInstance().GetGameWorld();
		// Only single play or the online master creates pickups, so every pickup id comes from one
		// counter.
		if (world != null && (GameApp.GetInstance().GetGameMode().IsSingle() || Lobby.GetInstance().IsMasterPlayer))
		{
			world.CreatePickUp(lootType, pos, param1, param2, world.mPickUpSequenceID++, point);
		}
	}

	public GameObject CreatePickUp(LootType lootType, Vector3 position, float param1, float param2, int id, DynamicPickUpScript point)
	{
		GameObject prefab = Resources.Load("PickUp/" + lootType.ToString()) as GameObject;
		GameObject go = prefab != null ? Object.Instantiate(prefab, position, Quaternion.identity) as GameObject : new GameObject("PickUp_" + lootType);
		go.transform.position = position;
		ItemScript item = go.GetComponent<ItemScript>();
		if (item == null)
		{
			item = go.AddComponent<ItemScript>();
		}
		item.itemType = lootType;
		item.param1 = param1;
		item.param2 = param2;
		// The counter is itself a short, so after 32767 it continues at -32768.
		item.sequenceID = (short)id;
		item.pickUpPoint = point;
		mItems.Add(item);
		return go;
	}

	public List<ItemScript> GetItemList()
	{
		return mItems;
	}

	/// <summary>
	/// Only money items match; other item types with the same id are ignored.
	/// </summary>
	public ItemScript GetMoneyBySequenceID(short sequenceID)
	{
		foreach (ItemScript item in mItems)
		{
			if (item != null && item.sequenceID == sequenceID && item.itemType == LootType.MONEY)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Every item with that id is removed and hidden. The player's pickup runs only when the id
	/// belongs to a known player, but the item is removed either way.
	/// </summary>
	public void PlayerPickUpLoot(int sequenceID, int playerID)
	{
		foreach (ItemScript item in mItems.ToArray())
		{
			if (item != null && item.sequenceID == sequenceID)
			{
				mItems.Remove(item);
				Player player = GetPlayerByUserID(playerID);
				if (player != null)
				{
					player.OnPickUp(item.itemType, item.param1, item.param2);
				}
				item.gameObject.SetActive(false);
			}
		}
	}

	public int GetLootEffectIndex(string effectName)
	{
		return mLootEffects.IndexOf(effectName);
	}

	public void SpawnLootEffect(int effectId, Vector3 position, Transform entityTransform)
	{
		// Ids outside the list are ignored, such as the -1 that GetLootEffectIndex returns for an
		// unknown name.
		if (effectId < 0 || effectId >= mLootEffects.Count)
		{
			return;
		}
		GameObject effect = Pool.sAllocate(mLootEffects[effectId], position);
		effect.transform.parent = entityTransform;
	}

	public void CreateEnemyEffect(EEnemyEffectType type, Vector3 position, Quaternion rotation)
	{
		Pool.sAllocate("Enemy/Effect/" + type.ToString(), position, rotation * Vector3.forward);
	}

	public void PlayVFXOnPlayer(Player player, int skillID)
	{
		// Any earlier effect for this skill, found by the "VFX" plus skill id name, goes back to
		// the pool before the new one is parented to the player.
		StopVFXOnPlayer(player, skillID);
		GameObject vfx = Pool.sAllocate(skillID == (int)HIT_ANIMATION_TYPE.HEAL ? EffectName.VD4_HEAL : "SW2_Effect/Skill_" + skillID, player.GetPosition());
		vfx.name = "VFX" + skillID;
		vfx.transform.parent = player.GetTransform();
	}

	public void StopVFXOnPlayer(Player player, int skillID)
	{
		foreach (Transform child in player.GetTransform())
		{
			if (child.name == "VFX" + skillID)
			{
				Pool.sGetInstance().Deallocate(child.gameObject);
			}
		}
	}

	public void AddRadarPoint(string tag, string key, Transform transform)
	{
		AddRadarPoint(tag, key, transform, false);
	}

	public void AddRadarPoint(string tag, string key, Transform transform, bool needArrow)
	{
		// Each key holds one point: any point with the same key is removed before the new one is
		// added.
		RemoveRadarPointByKey(key);
		RadarPoint point = new RadarPoint();
		point.Tag = tag;
		point.Key = key;
		point.Transform = transform;
		point.NeedArrow = needArrow;
		mRadarPoints.Add(point);
	}

	public void RemoveRadarPointByKey(string key)
	{
		mRadarPoints.RemoveAll(delegate(RadarPoint p) { return p.Key == key; });
	}

	public void RemoveRadarPointByTransform(Transform transform)
	{
		mRadarPoints.RemoveAll(delegate(RadarPoint p) { return p.Transform == transform; });
	}

	public void RemoveAllRadarPoints()
	{
		mRadarPoints.Clear();
	}

	public List<RadarPoint> GetRadarPointList()
	{
		return mRadarPoints;
	}

	public void AddIndication(string key, IndicationEffect indicationEffect)
	{
		mIndications[key] = indicationEffect;
	}

	public void AddRadarEffect(string key, RadarTargetEffect radarTargetEffect)
	{
		mRadarEffects[key] = radarTargetEffect;
	}

	public List<ShieldScript> GetCurrentShields()
	{
		// Destroyed shields are pruned before the list is returned.
		mShields.RemoveAll(delegate(ShieldScript s) { return s == null; });
		return mShields;
	}

	public void AddProtectedItem(ProtectedItem protectedItem)
	{
		mProtectedItems.Add(protectedItem);
	}

	public List<ProtectedItem> GetProtectedItemList()
	{
		return mProtectedItems;
	}

	public GameUnit GetRandomProtectedItem()
	{
		if (mProtectedItems.Count == 0)
		{
			return null;
		}
		// The int overload excludes the maximum, so every index from 0 to Count - 1 can be chosen.
		return mProtectedItems[Random.Range(0, mProtectedItems.Count)];
	}

	public void AddProtectedNPC(Robot robot)
	{
		if (!mRobots.Contains(robot))
		{
			mRobots.Add(robot);
		}
	}

	public List<Robot> GetRobotList()
	{
		return mRobots;
	}

	public Robot GetRobotByName(string name)
	{
		foreach (Robot robot in mRobots)
		{
			if (robot.GetObject() != null && robot.GetObject().name == name)
			{
				return robot;
			}
		}
		return null;
	}

	public Robot CreateRobot(UserState state = null)
	{
		// Places the robot two units to the local player's right, facing the same way, so the
		// local player must exist.
		return CreateRobot(ERobotType.XIAOHUOBAN, mLocalPlayer.GetPosition() + mLocalPlayer.GetTransform().right * 2.0f, mLocalPlayer.GetTransform().rotation, state);
	}

	public Robot CreateRobot(OnlineFriend friend)
	{
		UserState friendState = new UserState();
		friendState.Init();
		// The friend's robot gets a fresh user state carrying the friend's customize, and the
		// robot takes the friend's name.
		friendState.SetSingleCustomize(friend.GetCustomize());
		Robot robot = CreateRobot(friendState);
		robot.Name = friend.GetName();
		return robot;
	}

	public Robot CreateRobot(ERobotType type)
	{
		return CreateRobot(type, mLocalPlayer.GetPosition(), mLocalPlayer.GetTransform().rotation);
	}

	public Robot CreateRobot(ERobotType type, Vector3 position, Quaternion rotation, UserState state = null)
	{
		Robot robot = new Robot(type);
		robot.userState = state;
		robot.Init();
		robot.CreateNavMeshAgent();
		robot.SetPosition(position);
		robot.GetTransform().rotation = rotation;
		mRobots.Add(robot);
		return robot;
	}

	public void AddDestructible(GameObject obj)
	{
		DestructibleObjectScript script = obj.GetComponent<DestructibleObjectScript>();
		// Keyed by object name, so a second object with the same name replaces the first. The
		// value is null when the object has no DestructibleObjectScript.
		mDestructibles[obj.name] = script;
	}

	public void RemoveDestructible(string name)
	{
		mDestructibles.Remove(name);
	}

	public void ClearDestructibleDictionary()
	{
		mDestructibles.Clear();
	}

	public Dictionary<string, DestructibleObjectScript> GetDestructibleDic()
	{
		return mDestructibles;
	}

	public int GetDestructibleCount()
	{
		return mDestructibles.Count;
	}

	public void DisableNavMeshObstacle()
	{
		if (mLocalPlayer != null && mLocalPlayer.GetNavMeshObstacle() != null)
		{
			mLocalPlayer.GetNavMeshObstacle().enabled = false;
		}
	}

	public Vehicle SpawnVehicle(EVehicleType type)
	{
		GameObject prefab = Resources.Load("Vehicle/" + type) as GameObject;
		return GenerateVirtualVehicle(type, Object.Instantiate(prefab) as GameObject);
	}

	public Vehicle SpawnVehicle(Player player, EVehicleType type)
	{
		Vehicle vehicle = SpawnVehicle(type);
		if (vehicle == null || player == null)
		{
			return vehicle;
		}
		// Carrier vehicles set the carrier state; every other vehicle counts as a cannon.
		player.mVehicleState = vehicle is Carrier ? EPlayerVehicleState.CARRIER : EPlayerVehicleState.CANNON;
		vehicle.Open(player);
		return vehicle;
	}

	public Vehicle GenerateVirtualVehicle(EVehicleType type, GameObject obj)
	{
		Vehicle vehicle = null;
		switch (type)
		{
		case EVehicleType.UNCC_TURRET:
			vehicle = new VehicleUnccTurret();
			break;
		case EVehicleType.RPG_TURRET:
			vehicle = new RPGTurret();
			break;
		case EVehicleType.ATV_MINI:
			vehicle = new VehicleATVMini();
			break;
		case EVehicleType.ATV_LASER:
			vehicle = new VehicleATVLaser();
			break;
		case EVehicleType.UNCC_TURRET_FOR_MISSION:
			vehicle = new VehicleUnccTurretForMission();
			break;
		case EVehicleType.LONG_SWORD:
			vehicle = new VehicleLongSword();
			break;
		case EVehicleType.LONG_SWORD_CANNON:
			vehicle = new VehicleLongSwordCannon();
			break;
		}
		// Types without a case give a null vehicle, and Init runs only for a created one.
		if (vehicle != null)
		{
			vehicle.Init(obj);
		}
		return vehicle;
	}

	public void SpawnLocalSwVoid()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
		SwVoidSavedata swVoidSavedata;
		// Returns without spawning when the in-use id has no saved entry.
		if (!userState.swVoidList.TryGetValue(userState.SwVoidIdInUsing, out swVoidSavedata))
		{
			return;
		}
		SwVoid swVoid;
		string prefabName;
		switch (swVoidSavedata.GetType())
		{
			case ESwVoidType.SOLDIER:
				swVoid = new SwVoidSoldier();
				prefabName = "V1_Nirvana_0";
				break;
			case ESwVoidType.SCOUT:
				swVoid = new SwVoidScout();
				prefabName = "V2_Twilight_0";
				break;
			case ESwVoidType.MEDIC:
				swVoid = new SwVoidMedic();
				prefabName = "V3_Hygeio_0";
				break;
			case ESwVoidType.DEMOMAN:
				swVoid = new SwVoidDemoman();
				prefabName = "V4_Collapsar_0";
				break;
			case ESwVoidType.HEAVY:
				swVoid = new SwVoidHeavy();
				prefabName = "V5_Catalyst_0";
				break;
			default:
				swVoid = new SwVoidSpy();
				prefabName = "V1_NirvanaSpy";
				break;
		}
		// Prefabs other than the spy's get a final 2 when high level and 1 otherwise.
		if (swVoidSavedata.GetType() != ESwVoidType.SPY)
		{
			prefabName += swVoidSavedata.IsHighLevel() ? "2" : "1";
		}
		GameObject prefab = Resources.Load("Character/SwVoid/L1/" + prefabName) as GameObject;
		swVoid.SetSavedata(swVoidSavedata);
		// The SwVoid is bound to the local player, while its data comes from GameApp's user state.
		swVoid.init(Object.Instantiate(prefab) as GameObject, mLocalPlayer);
		if (HUDBase.instance != null)
		{
			HUDBase.instance.m_SkillHUDManager.RefreshSkillButtons();
		}
	}

	/// <summary>
	/// Online, the spawn is only requested from the server with the saved data. Offline it spawns
	/// right away through SpawnLocalSwVoid, which reads GameApp's user state rather than the given
	/// player's.
	/// </summary>
	public void TrySpawnSwVoid(Player player)
	{
		UserState userState = player.GetUserState();
		if (!userState.swVoidList.ContainsKey(userState.SwVoidIdInUsing))
		{
			return;
		}
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			GameApp.GetInstance().GetNetworkManager().SendRequest(new SwVoidSpawnRequest(userState.swVoidList[userState.SwVoidIdInUsing]));
		}
		else
		{
			SpawnLocalSwVoid();
		}
	}

	public BossCoop GetBossCoop()
	{
		return mBossCoop;
	}

	public void SetBoosCoop(BossCoop bossCoop)
	{
		mBossCoop = bossCoop;
	}

	public void StartMissionClock()
	{
		// Each start makes a new clock with the mission's time limit and restarts it.
		MissionClock = new VSClock(MissionManager.GetInstance().TimeLimitation);
		MissionClock.Restart();
	}

	public void VSTimeStopResume()
	{
	}

	public void OnMainMissionFinished()
	{
		sCanSpawnEnemy = false;
		UserState userState = GameApp.GetInstance().GetUserState();
		// Set to the negation of GetMissionStatus for the selected stage, sub-stage and difficulty
		// at this moment.
		mFirstComplete = !userState.GetMissionStatus(userState.GetSelectedStageIndex(), userState.GetSelectedSubStageIndex(), 0, userState.GetSelectedDifficultMode());
		if (EnemySpawnScript.Instance != null)
		{
			EnemySpawnScript.Instance.ClearEventEnemy();
		}
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			// Online, the boss quest is checked for every boss still in the enemy table.
			foreach (Enemy enemy in mEnemies.Values)
			{
				if (enemy.IsBoss())
				{
					DailyBonusManager.GetInstance().CheckBossQuest(enemy.EnemyType, (byte)userState.GetSelectedDifficultMode());
				}
			}
		}
	}

	public bool GetFirstComplete()
	{
		return mFirstComplete;
	}

	public void SubmitBattleScores()
	{
		NetworkManager networkManager = GameApp.GetInstance().GetNetworkManager();
		UserState userState = GameApp.GetInstance().GetUserState();
		// VS mode also uploads the local player's counters, each cut to a short.
		if (GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			PlayerVSStatistics statistics = mLocalPlayer.VSStatistics;
			networkManager.SendRequest(new VSUploadStatisticsRequest((short)statistics.Kills, (short)statistics.Death, (short)statistics.Assist, (short)statistics.GoodAssist,
				(short)statistics.Capture, (short)statistics.Assassinate, (short)statistics.ControlPoint, (short)statistics.ControlPointAssist, (short)statistics.StopHim));
		}
		networkManager.SendRequest(new UploadBattleStateRequest(userState));
		networkManager.SendRequest(new UploadGlobalDataRequest(userState));
	}

	public static void RefreshHeadFrame(UISprite headFrame)
	{
		RefreshHeadFrame(headFrame, GameApp.GetInstance().GetUserState().GetCurrentTilteFrameID(), 0);
	}

	public static void RefreshHeadFrame(UISprite headFrame, Player player)
	{
		if (player == null || player.GetUserState() == null)
		{
			RefreshHeadFrame(headFrame);
			return;
		}
		RefreshHeadFrame(headFrame, player.GetUserState().GetCurrentTilteFrameID(), 0);
	}

	public static void RefreshHeadFrame(UISprite headFrame, int frameID, int prestige)
	{
		if (headFrame != null)
		{
			// The sprite name is built from the frame id, so id 3 gives head_frame_3; a null
			// sprite is ignored.
			headFrame.spriteName = "head_frame_" + frameID;
		}
	}
}
