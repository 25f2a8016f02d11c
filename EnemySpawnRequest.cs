/*
 * Tells the other players that an enemy spawned: its type, how it spawns, where (in tenths of a
 * unit), its difficulty step, its id, whether it is elite and whether it was merged.
 */
using UnityEngine;

public class EnemySpawnRequest : Request
{
	protected EnemyType mEnemyType;
	protected EnemySpawnType mSpawnType;
	protected Vector3 mPosition;
	protected int mDifficultyUp;
	protected short mEnemyID;
	protected bool mElite;
	protected bool mMerged;

	public EnemySpawnRequest(EnemyType enemyType, EnemySpawnType spawnType, Vector3 position, int difficultyUp, short enemyID, bool elite, bool merged) : base()
	{
		requestID = OnlinePacketID.C_ENEMY_SPAWN;
		mEnemyType = enemyType;
		mSpawnType = spawnType;
		mPosition = position;
		mDifficultyUp = difficultyUp;
		mEnemyID = enemyID;
		mElite = elite;
		mMerged = merged;
	}

	public override BytesBuffer GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(14);
		buffer.AddByte((byte)mEnemyType);
		buffer.AddByte((byte)mSpawnType);
		buffer.AddShort((short)(mPosition.x * 10f));
		buffer.AddShort((short)(mPosition.y * 10f));
		buffer.AddShort((short)(mPosition.z * 10f));
		buffer.AddShort((short)mDifficultyUp);
		buffer.AddShort(mEnemyID);
		buffer.AddBool(mElite);
		buffer.AddBool(mMerged);
		return buffer;
	}
}
