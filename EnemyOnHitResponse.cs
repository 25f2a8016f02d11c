/*
 * A player's hit on an enemy, as the server passes it to everyone in the room: the player's channel
 * id, then what the player sent (the enemy id, the damage, the weapon type, the critical flag and
 * the weapon id). Each client takes the damage off the enemy's health.
 */
using UnityEngine;

public class EnemyOnHitResponse : Response
{
	protected int mPlayerID;
	protected short mEnemyID;
	protected int mDamage;
	protected byte mWeaponType;
	protected bool mCritical;

	public override void ReadData(byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer(data);
		mPlayerID = buffer.ReadInt();
		mEnemyID = buffer.ReadShort();
		mDamage = buffer.ReadInt();
		mWeaponType = buffer.ReadByte();
		mCritical = buffer.ReadBool();
	}

	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			return;
		}
		Enemy enemy = gameWorld.GetEnemyByID("E_" + mEnemyID);
		if (enemy != null)
		{
			enemy.OnHitResponse(Mathf.Max(0, enemy.Hp - mDamage), mPlayerID, mCritical, (WeaponType)mWeaponType);
		}
	}
}
