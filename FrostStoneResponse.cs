/*
 * Holds two enemy responses. One routes a per-state payload to an enemy's condition state, and the
 * other strips a FrostStone's ice armor. EnemyStateDataResponse keeps the raw buffer, so the
 * state's DoResponse can read the rest of the payload after the id and state byte.
 */
using UnityEngine;

public class EnemyStateDataResponse : Response {
    public BytesBuffer			Data;

    public EnemyStateDataResponse() {}
	
	public override void ReadData(byte[] data) {
        Data				= new BytesBuffer(data);
	}
	
	public override void ProcessLogic() {
		if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer()) {
			Debug.LogError("not finish.");
		}
		else {
			int id			= Data.ReadInt();
	        byte state		= Data.ReadByte();
			
			Enemy enemy		= GameApp.GetInstance().GetGameWorld().GetEnemyByID("E_"+id);
			// The wire state is one-based, so state 1 selects index 0. State 0 gives -1, because
			// the byte is widened to int, and is rejected, as is any index past the end of the
			// list.
			if (enemy != null && IsValidStateIndex(enemy.mAllConditionState, state-1)) {
				GameUnitState gameState	= enemy.mAllConditionState[state-1].mState;
				gameState.DoResponse(enemy, Data);
			}
		}
	}

	private static bool IsValidStateIndex(System.Collections.ICollection states, int index) {
		return states != null && index >= 0 && index < states.Count;
	}
}

public class FrostStoneRemoveIceArmorResponse : Response {
    private int		mEnemyID;

    public FrostStoneRemoveIceArmorResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer			= new BytesBuffer(data);
        mEnemyID					= buffer.ReadInt();
    }
    
    public override void ProcessLogic() {
        Enemy enemy					= GameApp.GetInstance().GetGameWorld().GetEnemyByID("E_"+mEnemyID);
        if (enemy != null) {
            FrostStone stone		= enemy as FrostStone;
            if (stone != null) {
                stone.HasIceArmor		= false;
                stone.mRemoveArmorTime	= Time.time;
                stone.SetArmor(false);
                Debug.Log("移除remote冰甲");
            }
        }
    }
}
