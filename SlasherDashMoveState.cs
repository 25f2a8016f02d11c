/*
 * Sends the Slasher toward its target at a DASH_SPEED entry indexed by its mind state, looping a
 * dash animation and sound. It checks for dash hits every frame, and End stops navigation and the
 * sound.
 */
using UnityEngine;

public class SlasherDashMoveState : EnemyState
{
	public SlasherDashMoveState()
        : base()
	{
	}
	
	public override void Start(Enemy enemy)
	{
		Slasher slasher = (Slasher)enemy;
        enemy.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
		enemy.MoveToward(enemy.GetTargetPosition(),SlasherParameter.DASH_SPEED[(int)slasher.GetMindState()]);
        enemy.PlaySoundLoop(AudioName.SLASHER_DASH02);
	}
	public override void Update(Enemy enemy, float deltaTime)
	{
		Slasher slasher = (Slasher)enemy;
		
		slasher.CheckDashHit();
	}
	public override void End(Enemy enemy)
	{
		enemy.StopNavMesh();
        enemy.StopSound(AudioName.SLASHER_DASH02);
	}

}
