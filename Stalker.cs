/*
 * Melee enemy that, when the condition system asks it to try an attack, draws from three chances:
 * keep chasing, jump attack or jump catch. Init sets the attack range and shout timer and
 * registers the enemy with ConditionStateManager. It also builds a basic melee skill and a wider
 * jump skill, each with a damage from mAttackDamages. On death it plays one of two animations and
 * then fades out, unless a critical hit destroys it at once.
 */
using UnityEngine;

public class Stalker : Enemy
{
    public static EnemyState JUMP_ATTACK_STATE = new StalkerJumpAttackState();
    public static EnemyState JUMP_CATCH_STATE = new StalkerJumpCatchState();
    public CreatureMeleeAttackSkill JumpAttackSkill;
    public Stalker()
    {
        GameUnitType = EGameUnitType.ENEMY;
        EnemyType = EnemyType.STALKER;
        IsNewState = true;
    }
    public override void Init(GameObject gObject)
    {
        base.Init(gObject);
        attackRange = 3;
        SetShoutTimer("_Old/_Audio/enemy/xeiweichong", 5.0f);
        ConditionStateManager.GetInstance().InitConditionState(this);
        
        // Order matters: index 0 continues the chase, 1 is the jump attack and 2 is the jump
        // catch, matching HandleMessage.
        mAttackChances[0] = StalkerParameter.ATTACK_CHANCE1;
        mAttackChances[1] = StalkerParameter.ATTACK_CHANCE2;
        mAttackChances[2] = StalkerParameter.ATTACK_CHANCE3;

        MeleeAttackSkill = new CreatureMeleeAttackSkill();
        MeleeAttackSkill.CheckTime = new Vector2(0.4f, 0.5f);
        MeleeAttackSkill.Radius = 3.0f;
        MeleeAttackSkill.Damage = mAttackDamages[0];
        MeleeAttackSkill.Angle = 60;
        MeleeAttackSkill.PlayerDamageType = mPlayerDamageType;

        JumpAttackSkill = new CreatureMeleeAttackSkill();
        JumpAttackSkill.CheckTime = new Vector2(0.6f, SLOW_DOWN_EFFECT);
        JumpAttackSkill.Radius = StalkerParameter.JUMP_ATTACK_RADIUS;
        JumpAttackSkill.Damage = mAttackDamages[1];
        // The jump strike covers 120 degrees, twice the 60 of the basic swipe.
        JumpAttackSkill.Angle = 120;
        JumpAttackSkill.PlayerDamageType = mPlayerDamageType;
    }

    public override void StartDead()
    {
        base.StartDead();
        // Each death picks one of the two death animations with equal odds.
        if (Random.value < 0.5f)
        {
            //die 01
            PlayAnimation(AnimationString.ENEMY_DEAD, WrapMode.ClampForever);
        }
        else
        {
            //die 02
            PlayAnimation(AnimationString.ENEMY_DEAD01, WrapMode.ClampForever);
        }
	}

	public override void DoDead()
	{
        // A critical hit removes the enemy immediately, skipping the death animation and the fade.
        if (criticalAttacked)
        {
            Destroy();
            return;
        }
		if (AnimationPlayed (AnimationString.ENEMY_DEAD01, SLOW_DOWN_EFFECT) || AnimationPlayed (AnimationString.ENEMY_DEAD, SLOW_DOWN_EFFECT))
		{
			SetState(Enemy.FADE_OUT_STATE,true);
		}
	}
    
    public override bool HandleMessage(EConditionMessage message)
    {
        // Messages the base class handles take priority; only an unhandled ETryAttack reaches the
        // roll.
        if (base.HandleMessage(message))
        {
            return true;
        }
        if (message == EConditionMessage.ETryAttack)
        {
            // The drawn index chooses the new state. Each branch then sends the change request for
            // mConditionState; any other index returns false.
            int restult = GameWorld.GetRandomIndex(mAttackChances);
            if (restult == 0)
            {
                SetState("ContinueCatch");
                SendStateChangeRequest(mConditionState);
                return true;
            }
            else if (restult == 1)
            {
                SetState(JUMP_ATTACK_STATE, true);
                SendStateChangeRequest(mConditionState);
                return true;
            }
            else if (restult == 2)
            {
                SetState(JUMP_CATCH_STATE, true);
                SendStateChangeRequest(mConditionState);
                return true;
            }
        }
        return false;
    }
	private float[] mAttackChances = new float[3];
}
