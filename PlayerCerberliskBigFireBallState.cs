/*
 * Runs a player-controlled boss attack that launches one large explosive fireball at a target
 * point. Start caches the fire point, starts the "bigfireball" clip at speed index 5, sets an
 * initial target through the component and turns on the charge effect with its looping sound. Each
 * Update plays the launch sound at 0.1, limits turning and refreshes the target. At
 * BIG_FIRE_BALL_TRIGGER_TIME it clears the charge effect once, refreshes the target again and
 * fires the ball from the fire point toward the player's target position. It hands off to idle
 * when the clip ends, and End clears the charge effect and sound.
 */
using UnityEngine;

public class PlayerCerberliskBigFireBallState : PlayerBossState
{
    /// <summary>
    /// Passed to every UpdateTargetPosition call as its distance argument.
    /// </summary>
    public const float Distance = 100.0f;

    /// <summary>
    /// Updates the player's target position; Update reads the result through GetTargetPosition when
    /// the ball is fired.
    /// </summary>
    public GameUnitStateComponent component = new GameUnitStateComponent();
    public override void Start(GameUnit gameUnit)
    {
        MyData data = GetData<MyData>(gameUnit);
        Player player = gameUnit as Player;

        data.InnerState = 0;

        data.FireTransform = player.CerberliskSkill.FirePosition;
        player.PlayAnimation("bigfireball", WrapMode.ClampForever);
        player.GetAnimationObject().animation["bigfireball"].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[5];

        component.UpdateTargetPosition(gameUnit, Distance, true, true);

        player.CerberliskSkill.PreFireVfx.SetActive(true);

        player.PlaySoundLoop(AudioName.CERBERLISK_PRE_FIRE);
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        MyData data = GetData<MyData>(gameUnit);

        if (player.IsAnimationTriggered(0.1f))
        {
            player.PlaySound(AudioName.CERBERLISK_BIG_FIREBALL);
        }

        RestrictRotationSpeed(player, CerberliskParameter.BIG_FIRE_BALL_ROTATE_SPEED);

        // The target is refreshed every frame with the first flag false, and once more with it
        // true just before firing.
        component.UpdateTargetPosition(gameUnit, Distance, false, true);

        if (player.IsAnimationTriggered(CerberliskParameter.BIG_FIRE_BALL_TRIGGER_TIME))
        {
            if (player.CerberliskSkill.PreFireVfx.activeSelf)
            {
                player.CerberliskSkill.PreFireVfx.SetActive(false);
                player.StopSound(AudioName.CERBERLISK_PRE_FIRE);
            }
            
            component.UpdateTargetPosition(gameUnit, Distance, true, true);
            // The aim runs from the fire point, not the player's position, so the ball heads
            // straight at the target. The vector is normalised only for the speed, which gives a
            // constant BIG_FIRE_BALL_SPEED however far away the target is.
            Vector3 dir = player.GetTargetPosition() - data.FireTransform.position;
            GameObject fireball = Pool.sAllocate("SW2_Effect/B4_bigfireball", data.FireTransform.position, dir);
            CerberliskBigFireBallScript fireballScript = GameWorld.GetComponent<CerberliskBigFireBallScript>(fireball);
            fireballScript.Speed = dir.normalized * CerberliskParameter.BIG_FIRE_BALL_SPEED;
            fireballScript.SetDamageInfo(CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.BIG_FIRE_BALL);
            // The hit settings are all assigned before Reset is called on the script.
            fireballScript.ExplodeRadius = CerberliskParameter.BIG_FIRE_BALL_EXPLODE_RADIUS;
            fireballScript.Vfx = "SW2_Effect/B4_bigfireballhit";
            fireballScript.VfxSound = AudioName.FROSTSTONE_SNOWBALL2_END;
            fireballScript.VfxDuration = CerberliskParameter.BIG_FIRE_BALL_DOT_DURATION;
            fireballScript.Attacker = gameUnit;
            fireballScript.Reset();
        }

        StartIdleWhenAnimFinish(player);
    }

    public override void End(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;

        player.CerberliskSkill.PreFireVfx.SetActive(false);
        player.StopSound(AudioName.CERBERLISK_PRE_FIRE);
    }

    public class MyData : GameUnitStateData
    {
        public int InnerState;
        public Transform FireTransform;
    }


    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {
    }
}
