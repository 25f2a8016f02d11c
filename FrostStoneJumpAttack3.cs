/*
 * Starts a jump-down phase: it plays the jump animation facing the target with smoke and sound,
 * then each frame moves the boss down at one unit per second, with nothing to undo in End.
 */
using UnityEngine;

public class FrostStoneJumpAttack3:EnemyState
{
	public FrostStoneJumpAttack3()
	{
	}
    public override void Start(Enemy enemy)
    {
		FrostStone boss = enemy as FrostStone;
        boss.PlayAnimation(AnimationString.ENEMY_JUMPING, WrapMode.ClampForever);
        boss.LookAtTargetHorizontal();
        GameObject effect = Pool.sAllocate("SW2_Effect/B3_Jump02_smoke", boss.GetPosition(),2);
        boss.PlaySound(AudioName.FROSTSTONE_JUMP02);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        enemy.MoveDelta(Vector3.down*Time.deltaTime);
    }

    public override void End(Enemy enemy)
    {

    }
}
