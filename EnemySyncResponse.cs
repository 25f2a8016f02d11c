/*
 * Bulk-spawns the enemies the server reports and restores the survival counters. ReadData reads
 * the spawn id, difficulty level and kill total as shorts, then a one-byte count of EnemySyncData
 * records. ProcessLogic drops the whole packet unless the game world exists and is OPEN. Otherwise
 * it writes the counters, spawns each enemy at its position, sets its target and finally sets
 * StartSpawnEnemy.
 */
using UnityEngine;

/// <summary>
/// Holds one enemy's spawn record. Coordinates are in tenths of a unit, and m_targetID is the
/// player the enemy is first aimed at.
/// </summary>
public class EnemySyncData {
	public short	m_enemyID;
	public byte		m_enemyType;
    public short	m_x;
    public short	m_y;
    public short 	m_z;
	public short    m_difficultyUp;
	public byte		m_playerCount;
    public int 		m_targetID;
	public bool		m_elite;
}

public class EnemySyncResponse : Response
{
	protected short mSurvivalDifficultLevel;
	protected short mSurvivalEnemyID;
	protected short mSurvivalTotalKilled;
	protected EnemySyncData[] mEnemyDataArray;
	
	public EnemySyncResponse() {}
	
	public override void ReadData(byte[] data)
	{
        BytesBuffer buffer 	= new BytesBuffer(data);
        mSurvivalEnemyID	= buffer.ReadShort();
        mSurvivalDifficultLevel = buffer.ReadShort();
		mSurvivalTotalKilled	= buffer.ReadShort();
        byte enemyCount		=  buffer.ReadByte();
        mEnemyDataArray 	= new EnemySyncData[enemyCount];
        for (int i = 0; i < enemyCount; i++) {
			mEnemyDataArray[i] = new EnemySyncData();
            mEnemyDataArray[i].m_enemyID 	= buffer.ReadShort(); 
            mEnemyDataArray[i].m_enemyType	= buffer.ReadByte();
            mEnemyDataArray[i].m_x			= buffer.ReadShort();
            mEnemyDataArray[i].m_y			= buffer.ReadShort();
            mEnemyDataArray[i].m_z			= buffer.ReadShort();
			mEnemyDataArray[i].m_difficultyUp	= buffer.ReadShort();
            mEnemyDataArray[i].m_playerCount= buffer.ReadByte();
            mEnemyDataArray[i].m_targetID	= buffer.ReadInt();
			mEnemyDataArray[i].m_elite		= buffer.ReadBool();
        }
	}
	
	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
			return;
		
		if (gameWorld.State != GameState.Playing)
			return;

        // The received id is reduced by the first ENEMY_SPAWN_ID_OFFSET entry before it becomes
        // the world's EnemyID.
        GameApp.GetInstance().GetGameWorld().EnemyID = mSurvivalEnemyID - Global.ENEMY_SPAWN_ID_OFFSET[0];
		GameApp.GetInstance().GetGameWorld().DifficultyLevel = mSurvivalDifficultLevel;
		GameApp.GetInstance().GetGameWorld().TotalEnemyKilled = mSurvivalTotalKilled;
			
		for( int i = 0 ; i < mEnemyDataArray.Length ; ++i ){
			Vector3 enemyPosition = new Vector3(mEnemyDataArray[i].m_x/10.0f, mEnemyDataArray[i].m_y/10.0f, mEnemyDataArray[i].m_z/10.0f);
			Enemy t_enemy = GameApp.GetInstance().GetGameWorld().SpawnEnemy((EnemyType)mEnemyDataArray[i].m_enemyType, mEnemyDataArray[i].m_enemyID,
                                                                            enemyPosition, mEnemyDataArray[i].m_elite, false,
                                                                            mEnemyDataArray[i].m_playerCount, mEnemyDataArray[i].m_difficultyUp);
			// SpawnEnemy can return null, and such an entry gets no target while the loop moves
			// on.
			if (t_enemy != null) {
                t_enemy.ChangeTargetPlayer(mEnemyDataArray[i].m_targetID);
			}
		}
		
		// This is set only after every record is spawned, and never when the packet is dropped
		// early.
		gameWorld.StartSpawnEnemy = true;
	}
}
