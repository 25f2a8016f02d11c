/*
 * On a client that is not the master player, moves an enemy to the position the server sends and
 * retargets it to a player id. The master player's client leaves the enemy unchanged.
 */
using UnityEngine;

class EnemyChangeTargetResponse : Response
{
    protected short m_enemyID;
    protected int m_targetID;
    protected short m_x;
    protected short m_y;
    protected short m_z;
	
	public EnemyChangeTargetResponse() {}
	
	public override void ReadData(byte[] data)
	{
        BytesBuffer buffer 	= new BytesBuffer(data);
        m_enemyID			= buffer.ReadShort(); 
        m_targetID			= buffer.ReadInt();
        m_x					= buffer.ReadShort();
        m_y					= buffer.ReadShort();
        m_z					= buffer.ReadShort();
	}
	
	public override void ProcessLogic()
	{
		if (Lobby.GetInstance().IsMasterPlayer) 
			return;
        Enemy enemy = GameApp.GetInstance().GetGameWorld().GetEnemyByID("E_"+m_enemyID);
		if (enemy != null) {
			// Coordinates arrive as shorts in tenths of a unit, so x = 125 becomes 12.5.
			Vector3 enemyPosition = new Vector3(m_x/10.0f, m_y/10.0f, m_z/10.0f);
            enemy.UpdatePosition(enemyPosition);
            enemy.ChangeTargetPlayer(m_targetID);
        }
	}

    public override void ProcessRobotLogic(UIRobot robot)
    {
        // Robot clients only log, and only when sShowLog is set.
        if(UIRobot.sShowLog)
            Debug.Log("EnemyChangeTargetResponse::ProcessRobotLogic");
    }
}
