/*
 * Keeps the boss player still while a skill is chosen. Start loops the weapon-idle clip for a
 * slasher boss and the plain idle clip for any other boss, and Update does nothing.
 */
using UnityEngine;

public class PlayerBossChooseSkillState : PlayerBossState
{
    public PlayerBossChooseSkillState()
    {}

    public override void Start(GameUnit gameUnit)
    {
        Player player = (Player)gameUnit;
        if (player.mBossType == EnemyType.SLASHER)
        {
            player.PlayAnimation(AnimationString.SLASHER_WEAPON_IDLE, WrapMode.Loop);            
        }
        else
        {
            player.PlayAnimation(AnimationString.ENEMY_IDLE, WrapMode.Loop);
        }
	}

	public override void Update(GameUnit gameUnit)
    { }
}
