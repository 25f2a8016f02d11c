/*
 * The Response class of each packet id the server sends, created by its name so that each one joins
 * as soon as it compiles. An id with no Response gives null.
 */
using System;
using System.Collections.Generic;

public class ResponseFactory
{
	protected static Dictionary<short, string> mResponseNames = new Dictionary<short, string>()
	{
		{ OnlinePacketID.C_TEST, "TestRespones" },
		{ OnlinePacketID.C_PLAYER_LOGIN, "RoleLoginResponse" },
		{ OnlinePacketID.C_PLAYER_UPLOAD_DATA, "UploadDataResponse" },
		{ OnlinePacketID.C_TIME_SYNCHORIZE, "TimeSynchronizeResponse" },
		{ OnlinePacketID.C_ROOM_TIME_SYNCHRONIZE, "RoomTimeSynchronizeResponse" },
		{ OnlinePacketID.C_UPLOAD_LOADOUT, "UploadLoadoutResponse" },
		{ OnlinePacketID.C_PLAYER_PRESTIGE, "PlayerPrestigeResponse" },
		{ OnlinePacketID.C_PVP_EXP_IAP, "PvpExpIapResponse" },
		{ OnlinePacketID.C_CREATE_ROOM, "CreateRoomResponse" },
		{ OnlinePacketID.C_GET_ROOM_DATA, "GetRoomDataResponse" },
		{ OnlinePacketID.C_GET_ROOM_LIST, "GetRoomListResponse" },
		{ OnlinePacketID.C_QUICK_JOIN_ADVANCED, "QuickJoinNoRoomResponse" },
		{ OnlinePacketID.C_CHANGE_SEAT, "ChangeSeatResponse" },
		{ OnlinePacketID.C_LEAVE_ROOM, "LeaveRoomResponse" },
		{ OnlinePacketID.C_TRY_GET_DAILY_LOGIN_REWARD, "TryGetDailyLoginRewardResponse" },
		{ OnlinePacketID.C_TRY_GET_DAILY_QUEST_FINAL, "TryGetQuestFinalResponse" },
		{ OnlinePacketID.C_TRY_GET_QUEST_GOLD, "TryGetQuestGoldResponse" },
		{ OnlinePacketID.C_DAILY_QUEST_BOSS_CHECK, "DailyQuestInfoResponse" },
		{ OnlinePacketID.S_DAILY_REWARD_INFO, "DailyRewardInfoResponse" },
		{ OnlinePacketID.S_SEND_ANNOUNCEMENT, "SendAnnouncementResponse" },
		{ OnlinePacketID.C_SW_VOID_CREATE, "SwVoidCreateResponse" },
		{ OnlinePacketID.C_SW_VOID_GET_DATA, "SwVoidGetDataResponse" },
		{ OnlinePacketID.C_SW_VOID_ADD_SLOT, "SwVoidAddSlotResponse" },
		{ OnlinePacketID.C_SW_VOID_CHECK_SERVER, "SwVoidCheckServerResponse" },
		{ OnlinePacketID.C_SW_VOID_IAP_CHEST, "SwVoidIapChestResponse" },
		{ OnlinePacketID.C_SW_VOID_RESOLVE, "SwVoidResolveResponse" },
		{ OnlinePacketID.C_SW_VOID_UPGRADE, "SwVoidUpgradeResponse" },
		{ OnlinePacketID.C_SW_VOID_UPGRADE_CONFIRM, "SwVoidUpgradeConfirmResponse" },
		{ OnlinePacketID.C_SW_VOID_FIRST_BOSS_STATIC_MATERIALS, "SwVoidFirstBossStaticMaterialsResponse" },
		{ OnlinePacketID.S_SET_MASTER_PLAYER, "SetMasterPlayerResponse" },
		{ OnlinePacketID.S_FORCE_PLAYER_LEAVE_ROOM, "ForcePlayerLeaveRoomResponse" },
		{ OnlinePacketID.S_PLAYER_LOGOUT, "PlayerLogoutResponse" },
		{ OnlinePacketID.S_SERVER_EXCEPTION, "ServerExceptionResponse" },
		{ OnlinePacketID.S_GUEST_LOGIN, "GuestLoginResponse" },
		{ OnlinePacketID.C_ENEMY_STATE, "EnemyStateResponse" },
		{ OnlinePacketID.C_ENEMY_STATE_DATA, "EnemyStateDataResponse" },
		{ OnlinePacketID.C_ENEMY_CHANGE_TARGET, "EnemyChangeTargetResponse" },
		{ OnlinePacketID.C_ENEMY_ON_HIT, "EnemyOnHitResponse" },
		{ OnlinePacketID.C_FUNNEL, "FunnelResponse" },
		{ OnlinePacketID.C_FROST_STONE_REMOVE_ICE_ARMOR, "FrostStoneRemoveIceArmorResponse" },
		{ OnlinePacketID.C_CREATURE_TELEPORT, "CreatureTeleportResponse" },
		{ OnlinePacketID.C_SLASHER_BLADE_WIND, "SlasherBladeWindResponse" },
		{ OnlinePacketID.C_SLASHER_STICK, "SlasherStickResponse" },
		{ OnlinePacketID.C_PLAYER_FIRE_ROCKET, "PlayerFireRocketResponse" },
		{ OnlinePacketID.C_PLAYER_ON_KNOCKED, "PlayerOnKnockedResponse" },
		{ OnlinePacketID.C_PLAYER_BUFF, "PlayerBuffResponse" },
		{ OnlinePacketID.C_PLAYER_GET_ON_VEHICLE, "PlayerGetOnVehicleResponse" },
		{ OnlinePacketID.C_PLAYER_USE_ITEM, "PlayerUseItemResponse" },
		{ OnlinePacketID.C_HOOK_HIT_PLAYER, "HookHitPlayerResponse" },
		{ OnlinePacketID.C_SPAWN_OBJECT, "SpawnObjectResponse" },
		{ OnlinePacketID.C_KILL_STREAK_USED, "KillStreakUsedResponse" },
		{ OnlinePacketID.C_KILL_STREAK_GET, "KillStreakGetResponse" },
		{ OnlinePacketID.C_NEIGHBOR_PLAYER, "NeighborPlayerResponse" },
		{ OnlinePacketID.C_VS_GAME_END, "VSGameEndResponse" },
		{ OnlinePacketID.C_ITEM_SPAWN_IN_RANDOM, "ItemSpawnInRandomResponse" },
		{ OnlinePacketID.C_SEND_POINT_INFO, "SendPointInfoResponse" },
		{ OnlinePacketID.C_MUTANT_INFO, "MutantInfoResponse" },
		{ OnlinePacketID.C_PLAYER_BOSS_STATE, "PlayerBossStateResponse" },
		{ OnlinePacketID.C_PLAYER_BOSS_STATE_DATA, "PlayerBossStateDataResponse" },
		{ OnlinePacketID.C_PLAYER_BOSS_STATE_INNER_STATE, "PlayerBossStateInnerStateResponse" },
		{ OnlinePacketID.C_PLAYER_BOSS_CHANGE_TARGET_POSITION, "PlayerBossChangeTargetPositionResponse" },
		{ OnlinePacketID.C_PLAYER_BOSS_CHOOSE_SKILL, "PlayerBossChooseSkillResponse" },
<<<<<<< HEAD
		{ OnlinePacketID.C_PLAYER_REBIRTH, "PlayerRebirthResponse" },
=======
		{ OnlinePacketID.C_SEND_PLAYER_TRANSFORM, "SendPlayerTransformResponse" },
>>>>>>> main
		{ OnlinePacketID.C_SEND_PICK_UP_INFO, "SendPickUpInfoResponse" },
		{ OnlinePacketID.C_VEHICLE_GET_OFF, "VehicleGetOffResponse" },
		{ OnlinePacketID.C_SW_VOID_SPAWN, "SwVoidSpawnResponse" },
		{ OnlinePacketID.C_SW_VOID_GET_RANDOM_DROP, "SwVoidGetRandomDropResponse" },
		{ OnlinePacketID.C_SW_VOID_GET_REWARD, "SwVoidGetRewardResponse" },
		{ OnlinePacketID.C_SW_VOID_STATE, "SwVoidStateResponse" },
		{ OnlinePacketID.C_SW_VOID_SHIELD_STATE, "SwVoidShieldResponse" },
		{ OnlinePacketID.S_CAN_SPAWN_ENEMY, "CanSpawnEnemyResponse" },
		{ OnlinePacketID.S_ENEMY_SYNC, "EnemySyncResponse" },
		{ OnlinePacketID.S_KILL_STREAK_ACTIVE, "KillStreakActiveResponse" },
		{ OnlinePacketID.S_MAKE_ENOUGH_DAMAGE_TO_PLAYER_BOSS, "MakeEnoughDamageToPlayerBossResponse" },
		{ OnlinePacketID.S_MUTANT_INFO_DETAIL, "MutantInfoDetailResponse" },
		{ OnlinePacketID.S_PICK_UP_ITEM, "PickUpItemResponse" },
		{ OnlinePacketID.S_PLAYER_BOSS_ACTIVE_BUFFER, "PlayerBossActiveBufferResponse" },
		{ OnlinePacketID.S_PLAYER_BOSS_CHANGE_TO_PLAYER, "PlayerBossChangeToPlayerResponse" },
		{ OnlinePacketID.S_PLAYER_BOSS_DEAD, "PlayerBossDeadResponse" },
		{ OnlinePacketID.S_PLAYER_CD_REDUCE, "PlayerCDReduceResponse" },
		{ OnlinePacketID.S_PLAYER_CHANGE_TO_BOSS, "PlayerChangeToBossResponse" },
		{ OnlinePacketID.S_PLAYER_CHANGE_WEAPON, "PlayerChangeWeaponResponse" },
		{ OnlinePacketID.S_PLAYER_CHARGE_WEAPON_INFO, "PlayerChargeWeaponInfoResponse" },
		{ OnlinePacketID.S_PLAYER_FLASHED, "PlayerFlashedResponse" },
		{ OnlinePacketID.S_PLAYER_HIT_VEHICLE, "PlayerHitVehicleResponse" },
		{ OnlinePacketID.S_PLAYER_KILLED_BY_ULTRA_SNIPER, "PlayerKilledByUltraSniperResponse" },
		{ OnlinePacketID.S_PLAYER_LEAVE_GAME, "PlayerLeaveGameResponse" },
		{ OnlinePacketID.S_PLAYER_NIGHTMARE_POWER_ATTACK, "PlayerNightmarePowerAttackResponse" },
		{ OnlinePacketID.S_PLAYER_ON_HIT, "PlayerOnHitResponse" },
		{ OnlinePacketID.S_PLAYER_PLAY_VFX, "PlayerPlayVFXResponse" },
		{ OnlinePacketID.S_PLAYER_READY_TO_MUTANT, "PlayerReadyToMutantResponse" },
		{ OnlinePacketID.S_PLAYER_SET_SHIELD, "PlayerSetShieldResponse" },
		{ OnlinePacketID.S_PLAYER_SPAWN_VEHICLE, "PlayerSpawnVehicleResponse" },
		{ OnlinePacketID.S_PLAYER_VS_CAN_REBIRTH, "PlayerVSCanRebirthResponse" },
		{ OnlinePacketID.S_PLAYER_WAIT_VS_REBIRTH, "PlayerWaitVSRebirthResponse" },
		{ OnlinePacketID.S_RE_START_GAME, "ReStartGameResponse" },
		{ OnlinePacketID.S_REQUEST_FLAG_POSITION, "RequestFlagPositionResponse" },
		{ OnlinePacketID.S_SEND_FLAG_TIME, "SendFlagTimeResponse" },
		{ OnlinePacketID.S_SEND_GAME_STATISTICS, "SendGameStatistics" },
		{ OnlinePacketID.C_SEND_PLAYER_INPUT, "SendPlayerInputResponse" },
		{ OnlinePacketID.C_SEND_PLAYER_SHOOT_ANGLE_V, "SendPlayerShootAngleVResponse" },
		{ OnlinePacketID.S_SEND_PLAYER_VS_STATISTICS, "SendPlayerVsStatisticsResponse" },
		{ OnlinePacketID.S_SEND_VS_TIME, "SendVSTimeResponse" },
		{ OnlinePacketID.S_SET_PLAYER_HEALTH, "SetPlayerHealthResponse" },
		{ OnlinePacketID.S_SET_PLAYER_MAX_HP, "SetPlayerMaxHpResponse" },
		{ OnlinePacketID.S_SW_VOID_REMOTE_GET_MATERIAL_COUNT, "SwVoidRemoteGetMaterialCountResponse" },
		{ OnlinePacketID.S_VS_SCORE, "VSScoreResponse" },
	};

	public static Response CreateResponse(short packetID)
	{
		string name;
		if (!mResponseNames.TryGetValue(packetID, out name))
		{
			return null;
		}
		Type type = Type.GetType(name);
		return type == null ? null : (Response)Activator.CreateInstance(type, true);
	}
}
