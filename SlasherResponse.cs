/*
 * Applies Slasher updates from the server: the blade-wind count and a stick pickup.
 * SlasherBladeWindResponse reads an int id and a count byte. In boss-versus-player mode the id
 * names a remote player's user, and the count goes into that player's blade state data; otherwise
 * the id names an enemy, and the count is set on the Slasher. SlasherStickResponse reads a short
 * enemy id and a stick id byte.
 */
using UnityEngine;

class SlasherBladeWindResponse : Response {
    private int  mEnemyID;
    private byte mBladeWindNumber;
    public SlasherBladeWindResponse() {
    }
    public override void ReadData(byte[] data) {
        BytesBuffer buffer  = new BytesBuffer(data);
        mEnemyID            = buffer.ReadInt();
        mBladeWindNumber    = buffer.ReadByte();
    }
    public override void ProcessLogic() {
		if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer()) {
			GameWorld gameWorld		= GameApp.GetInstance().GetGameWorld();
			RemotePlayer rp			= gameWorld.GetRemotePlayerByUserID(mEnemyID);
			if (rp != null) {
				// The blade state entry is created on first use, so the lookup below always finds
				// it.
				if (!rp.StateData.ContainsKey(Player.SLASHER_WEAPON_BLADE_STATE)) {
					rp.StateData.Add(Player.SLASHER_WEAPON_BLADE_STATE, new PlayerSlasherWeaponBladeState.MyData());
				}
				PlayerSlasherWeaponBladeState.MyData data	= rp.StateData[Player.SLASHER_WEAPON_BLADE_STATE] as PlayerSlasherWeaponBladeState.MyData;
				data.BladeWindNumber	= mBladeWindNumber;
			}
			else {
				Debug.Log("error "+mEnemyID);
			}
		}
		else {
	        Enemy enemy		= GameApp.GetInstance().GetGameWorld().GetEnemyByID("E_"+mEnemyID);
	        if (enemy != null) {
	            Slasher slasher				= enemy as Slasher;
	            if (slasher != null) {
	                slasher.BladeWindNumber	= mBladeWindNumber;
	            }
	        }
	    }
    }
}

class SlasherStickResponse : Response
{
    private short mEnemyID;
    private byte mStickID;
    public SlasherStickResponse()
    {
    }
    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        mEnemyID = buffer.ReadShort();
        mStickID = buffer.ReadByte();
    }
    public override void ProcessLogic()
    {
        // Enemies are keyed by "E_" plus the id, so id 7 looks up "E_7". Enemies that are not a
        // Slasher are ignored.
        Enemy enemy = GameApp.GetInstance().GetGameWorld().GetEnemyByID("E_" + mEnemyID);
        if (enemy != null)
        {
            Slasher slasher = enemy as Slasher;
            if (slasher != null)
            {
                slasher.FindWeaponByID(mStickID);
            }
        }
    }
}
