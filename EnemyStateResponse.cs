/*
 * Applies an enemy state change from the server after first snapping the enemy to the sent
 * position. The master player's client drops every state except BLACKHOLE and STUN, while other
 * clients apply them all. NONE only moves the enemy, and an enemy with Hp of 0 or less keeps its
 * state.
 */
using UnityEngine;

class EnemyStateResponse : Response
{
    protected short     m_enemyID;
	protected byte		state;
    protected short 	m_x;
    protected short 	m_y;
    protected short 	m_z;
	
	public EnemyStateResponse() {}
	
	public override void ReadData(byte[] data)
	{
        BytesBuffer buffer	= new BytesBuffer(data);
        m_enemyID			= buffer.ReadShort();
		state				= buffer.ReadByte();
        m_x					= buffer.ReadShort();
        m_y					= buffer.ReadShort();
        m_z					= buffer.ReadShort();
	}
	
	public override void ProcessLogic()
	{
		EEnemyStateID stateId		= (EEnemyStateID)(state);
        if (Lobby.GetInstance().IsMasterPlayer &&
            stateId != EEnemyStateID.BLACKHOLE && 
            stateId != EEnemyStateID.STUN)
        {
            return;
        }
        GameWorld gameWorld			= GameApp.GetInstance().GetGameWorld();
		Enemy enemy					= gameWorld.GetEnemyByID("E_" + m_enemyID);
        if (enemy != null)
        {
			Vector3 enemyPosition	= new Vector3(m_x/10.0f, m_y/10.0f, m_z/10.0f);
            enemy.UpdatePosition(enemyPosition);
			
			if (stateId != EEnemyStateID.NO_STATE)
			{
				if (enemy.Hp > 0) {
	                // Enemies that use condition states take the one-based entry from
	                // mAllConditionState as their current, active and next state. Other enemies
	                // get the shared state object for that id from GameWorld.
	                if (enemy.IsNewState) {
	                    // A state of 0 gives index -1, and a state past the end of the list is out
	                    // of range. Both return after the move.
	                    if (!IsValidStateIndex(enemy.mAllConditionState, state-1)) {
	                        return;
	                    }
	                    enemy.ChangeToConditionState(enemy.mAllConditionState[state-1]);
						enemy.SetState(enemy.mAllConditionState[state-1].mState as EnemyState, false);
						enemy.SetNextConditionState(enemy.mAllConditionState[state-1]);
	                }
	                else {
	                    enemy.SetState(gameWorld.GetEnemyState(stateId), true);
	                }
				}
			}
        }
	}

    public override void ProcessRobotLogic(UIRobot robot)
    {
        if(UIRobot.sShowLog)
            Debug.Log("EnemyStateDataResponse::ProcessRobotLogic");
    }

    private static bool IsValidStateIndex(System.Collections.ICollection states, int index)
    {
        return states != null && index >= 0 && index < states.Count;
    }
}
