/*
 * Applies server messages for versus and online play to the client. Each Response subclass first
 * parses its payload in ReadData into private fields, and ProcessLogic then acts on those fields,
 * so ReadData has to run first. Most handlers fetch the GameWorld and local player from GameApp
 * and return without doing anything if either is null. Some handlers answer by sending a request
 * back, such as the rebirth request or the flag drop. Others write shared state such as
 * GlobalData.CreateRoomData or the online player's prestige.
 */
using UnityEngine;


/// <summary>
/// Has no payload: receiving the message is the permission, and ProcessLogic answers it by having
/// the local player send its rebirth request.
/// </summary>
internal class PlayerVSCanRebirthResponse : Response
{
	public PlayerVSCanRebirthResponse ()
	{	

	}
	
	override public void ReadData (byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer(data);
		
	}
	
	override public void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if(gameWorld == null) return;
		
		LocalPlayer player = gameWorld.GetLocalPlayer();
		if(player == null) return;
		
		player.SendRebirthRequest();
	}
}

internal class PlayerWaitVSRebirthResponse : Response
{
	/// <summary>
	/// The wait limit as sent by the server, passed through unchanged to OnWaitVSRebirth.
	/// </summary>
	private int maxWaitTime;
	public PlayerWaitVSRebirthResponse ()
	{	

	}
	
	override public void ReadData (byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer(data);
		
		maxWaitTime=buffer.ReadInt();
	}
	
	override public void ProcessLogic ()
	{
		GameWorld gameWorld = GameApp.GetInstance ().GetGameWorld ();
		if (gameWorld == null)
						return;
		Player player = gameWorld.GetLocalPlayer ();
		if (player == null)
						return;
					
	    // The wait time is handed to the player before the state switch to WAIT_VS_REBIRTH_STATE.
	    player.OnWaitVSRebirth ( maxWaitTime);
		player.SetState (Player.WAIT_VS_REBIRTH_STATE);
	}
}

/// <summary>
/// Stores the room settings the server proposes when quick-join finds no room, then asks the user
/// whether to create one.
/// </summary>
public class QuickJoinNoRoomResponse : Response
{
	private byte mGameMode;
	private byte mMapID;
	private byte mWinCondition;
	private short mWinValue;
	
	private byte mOnlineMode;
	private byte mRandomWinCondition; 
	private short mRandomWinValue; 
	private byte mDiffMode; 
	
	public QuickJoinNoRoomResponse ()
	{
	}
	
	override public void ReadData (byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer (data);
		
		// The read order must match the server layout: byte, byte, byte, short, byte, byte, short,
		// byte, which is 10 bytes when a short takes 2.
		mGameMode = buffer.ReadByte ();
		mMapID = buffer.ReadByte ();
		mWinCondition = buffer.ReadByte ();
		mWinValue = buffer.ReadShort ();
		
		mOnlineMode = buffer.ReadByte();
		mRandomWinCondition= buffer.ReadByte();
		mRandomWinValue =buffer.ReadShort(); 
		 mDiffMode =buffer.ReadByte(); 
	}
	
	override public void ProcessLogic ()
	{
		// These values stay in GlobalData.CreateRoomData so that room creation can use them if the
		// user confirms the IDC_MSG_ONLINE_CREATE_ROOM prompt.
		GlobalData.CreateRoomData.mOnlineMode = mOnlineMode;
		GlobalData.CreateRoomData.mGameMode = mGameMode;
		GlobalData.CreateRoomData.mMapID = mMapID;
		GlobalData.CreateRoomData.mWinCondition = mWinCondition;
		GlobalData.CreateRoomData.mWinValue = mWinValue;
		
		GlobalData.CreateRoomData.mRandomWinCondition = mRandomWinCondition;
		GlobalData.CreateRoomData.mRandomWinValue = mRandomWinValue;
		
		GlobalData.CreateRoomData.mDiffMode = mDiffMode;
	
		string msg;
		// Versus modes get the LOC_ROOM_Q1 prompt text and all other modes get LOC_ROOM_Q2.
		if (GameApp.GetInstance ().GetGameMode ().IsVsMode (mGameMode))
			msg = "LOC_ROOM_Q1";
		else
			msg = "LOC_ROOM_Q2";	
		UIMsgBox.instance.ShowMessage(LobbyScript.mInstance,LocalizationManager.GetInstance().GetString(msg),
				            UIMsgBox.MsgType.OK_CANCEL,UIMsgBox.MsgBoxEvents.IDC_MSG_ONLINE_CREATE_ROOM);
	}
}

internal class ReStartGameResponse : Response
{
	public ReStartGameResponse ()
	{
	}
	
	override public void ReadData (byte[] data)
	{		
	}
	
	override public void ProcessLogic ()
	{
		// The VS clock restarts before the null checks, so it restarts even when no game world or
		// local player exists.
		Lobby.GetInstance ().GetVSClock().Restart();
		
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if(gameWorld == null) return;
				
		Player player = gameWorld.GetLocalPlayer();
		if(player == null) return;
		
		//clear local player flag data
		player.SetChargeWeaponStoreChargeValue(0);
		player.VSStatistics.ClearAll();
		gameWorld.BattleInfo.ClearAll();
		player.GetUserState().Achievement.ResetPVPState();
		
		//clear vs battle logic
		if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_KOTH)
		{
			gameWorld.VsBattleLogic.ClearAll();
			if(KOHHUD.mInstance != null)
				KOHHUD.mInstance.Reset();
		}
		else
		if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_TDM)
		{
			if(TDMHUD.mInstance != null)
				TDMHUD.mInstance.Reset();
		}
		else
		if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.Domination)
		{
			gameWorld.VsBattleLogic.ClearAll();
			if(DominationHUD.mInstance != null)
				DominationHUD.mInstance.Reset();
		}
		else
		if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_CTF_TDM)
		{
			if(CTFHUD.mInstance != null)
				CTFHUD.mInstance.Reset();
		}
		else
		if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.VS_FFA)
		{            
            if (FFAHUD.mInstance != null)
				FFAHUD.mInstance.Reset();
		}
		else
		if (GameApp.GetInstance().GetGameMode().ModePlay == Mode.GIANT_BETRAYAL)
		{
			if(MutantHUD.mInstance != null)
				MutantHUD.mInstance.Reset();
		}
		
		// Remote players' statistics and stored charge are cleared too, so every scoreboard entry
		// starts from zero.
		foreach (RemotePlayer tobeScoredPlayer in gameWorld.GetRemotePlayers())
		{
			if (tobeScoredPlayer != null)
			{
				tobeScoredPlayer.VSStatistics.ClearAll();
				tobeScoredPlayer.SetChargeWeaponStoreChargeValue(0);
			}
		}
		
		
		
		// In VS mode the seat ID is replaced by the index of the respawn object whose name is the
		// spawn prefix plus the seat ID. For example, seat 2 whose object is at array index 5
		// gives 5. If no object matches, the seat ID is kept.
		byte seatID = player.GetSeatID();
	
		if( GameApp.GetInstance ().GetGameMode ().IsVSMode ())
		{
			string spawnPointName = ObjectNamePrefix.PLAYER_SPAWN_POINT + player.GetSeatID ().ToString ();
			// Team modes look for the TEAM_SPAWN_POINT prefix instead of PLAYER_SPAWN_POINT.
			if (GameApp.GetInstance().GetGameMode().IsTeamMode())
			{
				spawnPointName = ObjectNamePrefix.TEAM_SPAWN_POINT + player.GetSeatID().ToString();	
			}
		
			GameObject[] rspPoints = GameObject.FindGameObjectsWithTag (TagName.RESPAWN);
			
			for(byte i = 0; i < rspPoints.Length ; i++)
			{
				if(spawnPointName == rspPoints[i].name)
				{
					seatID = i;
					break;
				}
			}
		}
			
		if (PVPResultPageUI.mInstance != null)
			PVPResultPageUI.mInstance.RestartGame ();
		
		// In customize modes the local player and every remote player go back to the loadout state
		// for the new round.
		if( GameApp.GetInstance().GetGameMode().IsUsePvpCustomizeMode())
		{
			player.SetState(Player.VS_INIT_LOADOUT_STATE);
			foreach (RemotePlayer tobeScoredPlayer in gameWorld.GetRemotePlayers())
			{
				if (tobeScoredPlayer != null)
				{
					tobeScoredPlayer.SetState (Player.VS_INIT_LOADOUT_STATE);
				}
			}
		}
	}
}

/// <summary>
/// Answers the server's request for a flag position by choosing a random FLAG_RESPAWN point and
/// sending a DropTheFlagRequest there.
/// </summary>
internal class RequestFlagPositionResponse : Response
{
	public RequestFlagPositionResponse()
	{	
	}
	
	override public void ReadData (byte[] data)
	{	
	}
	
	override public void ProcessLogic ()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null) return;
		
		GameObject[] points = GameObject.FindGameObjectsWithTag (TagName.FLAG_RESPAWN);
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to
		// points.Length - 1.
		int randomIndex = Random.Range (0, points.Length);
		
		
        DropTheFlagRequest dropTheFlagRequest = new DropTheFlagRequest (-1,
                                                                        	points [randomIndex].transform.position + Vector3.up * 0.0f,
                                                                        true);
        GameApp.GetInstance ().GetNetworkManager ().SendRequest (dropTheFlagRequest);
	}
}
    
internal class PlayerSpawnVehicleResponse : Response
{
	private int mChannelId;
    private byte mVehicleType;
	
    public PlayerSpawnVehicleResponse()
    {	
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
		
        mChannelId = buffer.ReadInt();
        mVehicleType = buffer.ReadByte();
    }

    public override void ProcessLogic()
    {        
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();

        if (gameWorld == null) 
			return;
		
		// In VS modes the message is ignored unless the world is in eWorking; outside VS modes it
		// is processed in any world state.
		if (gameWorld.State != GameState.Playing && GameApp.GetInstance().GetGameMode().IsVSMode())
		    return;
		
		Player localPlayer = gameWorld.GetLocalPlayer();
		// The sender is matched against the local player's channel ID; any other ID is looked up
		// among the remote players.
		if (localPlayer != null && mChannelId == localPlayer.GetChannelID())
		{
            // The local player gets a new vehicle only if it has none and CanSpawnVehicle agrees.
            // Otherwise its existing vehicle, if any, has its dead time reset.
            if (localPlayer.mVehicleState == Player.VEHICLE_NOT_EXIST && localPlayer.CanSpawnVehicle())
			{
				gameWorld.SpawnVehicle(localPlayer, (EVehicleType)mVehicleType);
			}
            else
            {
                if(localPlayer.mVehicle != null) localPlayer.mVehicle.ResetDeadTime();
            }
		}
		else
		{
			RemotePlayer player = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(mChannelId);
            // A remote player with no matching ID or an existing vehicle is skipped, with no
            // dead-time reset.
            if (player != null && player.mVehicleState == Player.VEHICLE_NOT_EXIST && player.CanSpawnVehicle())
                gameWorld.SpawnVehicle(player, (EVehicleType)mVehicleType);
		}
    }
}


internal class PlayerUseItemResponse : Response
{
	protected int playerID;
    protected int itemID;
	protected byte isCopy;
	
    public PlayerUseItemResponse()
    {	
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
		
        // Read order is int player ID, int item ID, then one byte flag.
        playerID = buffer.ReadInt();
        itemID = buffer.ReadInt();
		isCopy = buffer.ReadByte();
    }

    public override void ProcessLogic()
    {        
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();

        if (gameWorld == null) 
			return;
		
		if (gameWorld.State != GameState.Playing && GameApp.GetInstance().GetGameMode().IsVSMode())
		    return;
		
		Player localPlayer = gameWorld.GetLocalPlayer();
		
		// A local player is required even when the item user is a remote player.
		if (localPlayer == null)
			return;
		
		int channelID = Lobby.GetInstance().GetChannelID();
		
		// The sender is compared with the lobby's channel ID, not with the local player's own
		// channel ID.
		if (playerID == channelID)
		{
			// Only a flag value of exactly 1 counts as a copy; every other byte passes false.
			localPlayer.UseItem(itemID, isCopy == 1);
		}
		else
		{
			RemotePlayer player = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(playerID);
			if (player != null)
				player.UseItem(itemID, isCopy == 1);
		}
    }
}

public class PvpExpIapResponse : Response
{
	private int mErrorCode;
	
	private byte	pretige;
	private int 	exp;
	
	public PvpExpIapResponse ()
	{
	}
	
	override public void ReadData (byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer (data);
		// Payload is an int error code, a prestige byte, then an int experience value.
		mErrorCode = buffer.ReadInt ();
		
		pretige = buffer.ReadByte();
		exp = buffer.ReadInt();
	}
	
	override public void ProcessLogic ()
	{
		// Any open message box is closed first, so the completion notice replaces it.
		UIMsgBox.instance.CloseMessage();
		UIMsgBox.instance.ShowMessage(UIMsgBox.instance, LocalizationManager.GetInstance().GetString("LOC_PVP_IAP_HINT2"), UIMsgBox.MsgType.OK, UIMsgBox.MsgBoxEvents.IDC_MSG_PVP_EXP_IAP_COMPLETED );

		// Prestige and experience are stored on the online player before any menu refresh, so the
		// refreshed UI reads the new values.
		GameApp.GetInstance().GetUserState().GetOnlinePlayer().SetPrestige(pretige);
		GameApp.GetInstance().GetUserState().GetOnlinePlayer().SetExp(exp);
		
		// Only one UI is refreshed: an active player info panel comes first, then an active
		// customize menu. The shop's lock icons refresh only when neither of those is active.
		if(PlayerInfoUI.mLocalInstance != null && PlayerInfoUI.mLocalInstance.gameObject.activeSelf)
		{
			PlayerInfoUI.mLocalInstance.PrestigeComplete(pretige, exp);
		}
		else if(CustomizeUIScript.mInstance != null  && CustomizeUIScript.mInstance.gameObject.activeSelf)
		{
			CustomizeUIScript.mInstance.Refresh();
		}
		else if(ShopUIScript.GetInstance() != null)
		{
			ShopUIScript.GetInstance().RefreshLockIcon();
		}
	}
}
