/*
 * Controls a shielded enemy that lobs explosive balls. Init copies its damage and explosion radius
 * into static fields shared by every instance, and turns on the shield child. On the master
 * client, CheckHit launches a parabolic ball at the target when the attack animation reaches 0.6,
 * and in multiplayer broadcasts the launch. Condition messages count ranged attacks, and once
 * enough have been made and the attack cooldown has passed, the idle decision switches to the
 * teleport state. On death the shield is hidden and one of two death clips is played at random.
 */
using UnityEngine;

public class Myth370 : Enemy
{
    public Myth370()
    {
        GameUnitType = EGameUnitType.ENEMY; this.EnemyType = global::EnemyType.MYTH370;
        IsNewState = true;
    }

    public override void StartDead()
    {
        base.StartDead();

        //IF shield alive KILL
        if (entityTransform.FindChild(EffectName.E5_Shield) != null)
        {
            entityTransform.FindChild(EffectName.E5_Shield).gameObject.SetActive(false);
        }

        // Each death clip has an even chance, and ClampForever holds its last frame.
        if (UnityEngine.Random.value < 0.5f)
        {
            PlayAnimation("death1", WrapMode.ClampForever);
        }
        else
        {
            PlayAnimation("death2", WrapMode.ClampForever);
        }
    }

    public override void Init(GameObject gObject)
    {
        base.Init(gObject);

        SetShoutTimer("_Old/_Audio/enemy/jinjiachong", 5);

        attackRange = Myth370Parameter.ShotAttackDistance;
        // These statics are shared, so the last Myth370 to run Init sets the values for all of
        // them.
        ShotAttackDamage = attackDamage;
        ShotAreaDamage = attackDamage;
        ShotExplodeRadius = Myth370Parameter.ExplodeRadius;

        ConditionStateManager.GetInstance().InitConditionState(this);

        //TURN ON SHIELD
        if (entityTransform.FindChild(EffectName.E5_Shield) != null)
        {
            entityTransform.FindChild(EffectName.E5_Shield).gameObject.SetActive(true);
        }

    }

    public override void CheckHit()
    {
        if (IsMasterPlayer)
        {
            if (IsAnimationTriggered(0.6f))
            {
                GetGround();
                // The launch base is the floor point under the enemy, and the ball is spawned 2
                // units above it, because h is -2.
                Vector3 start = new Vector3(entityTransform.position.x, mFloorHeight, entityTransform.position.z);
                float h = -2;

                var distanceVector = new Vector3(mTargetPosition.x, mTargetPosition.y + 1.5f, mTargetPosition.z) - start;
                var distance = distanceVector.magnitude;
                var vy = 12.0f;

                var t = distance / vy;
                // Called vx, this is the upward term: for a parabola under Physics.gravity it
                // cancels both the fall over t and the higher launch point, so the ball reaches
                // the aim point after t = distance/12. At distance 12, t is 1 and vx is about
                // -2+4.9.
                var vx = (h - 0.5f * Physics.gravity.y * t * t) / t;

                Vector3 newSpeed = Vector3.up * vx + distanceVector.normalized * vy;

                GameObject effect = Resources.Load(EffectName.E5_BigBall) as GameObject;
                // The ball is oriented opposite its launch velocity.
                var obj = Object.Instantiate(effect, start + Vector3.up * -h, Quaternion.LookRotation(-newSpeed)) as GameObject;
                var script = obj.GetComponent<EnemyShotScript>();
                script.trType = TrajectoryType.Parabola;
                script.damageType = EnemyDamageType.Explosion; //defend boom
                script.speed = newSpeed;
                script.attackDamage = attackDamage;
                script.areaDamage = attackDamage;
                script.explodeRadius = ShotExplodeRadius;
                script.enemyType = mEnemyType;
                script.attacker = this;
                script.PlayerDamageType = mPlayerDamageType;

                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                {
                    // Sends the spawn point, velocity and EnemyID so other clients can recreate
                    // the same shot.
                    EnemyShotRequest request = new EnemyShotRequest((byte)5, start + Vector3.up * -h, newSpeed, EnemyID);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }

            }

        }
    }

    //IF shield coming, shot frequently
    int RangeAttackNum;
    protected override void MakeDecisionInEnemyIdle()
    {
        // Teleports only when both the cooldown has passed and the ranged-attack count has reached
        // ShotTimesToTeleport; otherwise the base decision runs.
        if (GetAttackTimeDuration() > attackFrequency && RangeAttackNum >= Myth370Parameter.ShotTimesToTeleport)
        {
            SetState(TELEPORT_STATE, true);
            SendStateChangeRequest(mConditionState);
        }
        else
        {
            base.MakeDecisionInEnemyIdle();
        }
    }

    public static int ShotAttackDamage;
    public static int ShotAreaDamage;
    public static float ShotExplodeRadius;

    /// <summary>
    /// A single static state object shared by all instances.
    /// </summary>
    public static EnemyState TELEPORT_STATE = new TeleportState();

    public override bool HandleMessage(EConditionMessage message)
    {
        if (base.HandleMessage(message) == true)
            return true;

        // The count changes only for messages the base class did not handle, and this method
        // always reports them as unhandled.
        if (message == EConditionMessage.EIncreaseNum)
        {
            RangeAttackNum++;
        }
        else if (message == EConditionMessage.EResetNum)
        {
            RangeAttackNum = 0;
        }

        return false;
    }

    public override bool inShield()
    {
        return true;
    }
}
