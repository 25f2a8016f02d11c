/*
 * Runs a player-controlled boss attack that fires fans of fireballs at set points in one
 * animation. Start resets the volley counter, caches the fire point, starts the "3fireball" clip
 * at its configured speed, and turns on the charge effect and its looping sound. Each Update
 * limits turning. When the clip passes the trigger time for the current volley, Update clears the
 * charge effect and sound once, spawns one fan from the fire point and advances the counter.
 * Update hands off to idle when the clip ends, and End clears the charge effect and sound in case
 * the state is left before any volley fires.
 */
using UnityEngine;

public class PlayerCerberlisk3FireBallState : PlayerBossState
{
    public override void Start(GameUnit gameUnit)
    {       
        MyData data = GetData<MyData>(gameUnit);
        Player player = gameUnit as Player;

        data.InnerState = 0;

        data.FireTransform = player.CerberliskSkill.FirePosition;
        player.PlayAnimation("3fireball", WrapMode.ClampForever);
        player.GetAnimationObject().animation["3fireball"].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[3];

        player.CerberliskSkill.PreFireVfx.SetActive(true);

        player.PlaySound(AudioName.CERBERLISK_3FIREBALL);
        player.PlaySoundLoop(AudioName.CERBERLISK_PRE_FIRE);
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        MyData data = GetData<MyData>(gameUnit);


        RestrictRotationSpeed(player, CerberliskParameter.THREE_FIRE_BALL_ROTATE_SPEED);       

        // InnerState counts volleys already fired, and the bound check runs first, so the
        // trigger-time table is only read at indices below THREE_FIRE_BALL_TIMES and no extra
        // volley fires once that many are out.
        if (data.InnerState < CerberliskParameter.THREE_FIRE_BALL_TIMES && player.IsAnimationTriggered(CerberliskParameter.THREE_FIRE_BALL_TIME[data.InnerState]))
        {
            // The activeSelf check makes the effect and sound shutdown happen on the first volley
            // only; later volleys find the effect already off.
            if (player.CerberliskSkill.PreFireVfx.activeSelf)
            {
                player.CerberliskSkill.PreFireVfx.SetActive(false);
                player.StopSound(AudioName.CERBERLISK_PRE_FIRE);
            }                

            int ballnum;
            Vector3 startScale = player.GetTransform().forward;
            // Even volleys fire THREE_FIRE_BALL_NUM balls and odd volleys one more, and the start
            // direction is turned left so the fan spreads around the facing. With NUM 3 and angle
            // 10: even gives -((3-1)/2)*10 = -10, so balls go at -10, 0 and 10 degrees; odd gives
            // 4 balls from -(4/2-0.5)*10 = -15, at -15, -5, 5 and 15, filling the gaps of the
            // previous fan.
            if (data.InnerState % 2 == 0)
            {
                ballnum = CerberliskParameter.THREE_FIRE_BALL_NUM;
                startScale = Quaternion.Euler(0, -((ballnum - 1) / 2) * CerberliskParameter.THREE_FIRE_BALL_ANGLE, 0) * startScale;
            }
            else
            {
                ballnum = CerberliskParameter.THREE_FIRE_BALL_NUM + 1;
                startScale = Quaternion.Euler(0, -(ballnum / 2 - 0.5f) * CerberliskParameter.THREE_FIRE_BALL_ANGLE, 0) * startScale;
            }

            

            Vector3[] dir = new Vector3[ballnum];
            for (int i = 0; i < ballnum; i++)
            {
                // Each ball is turned i steps of the fan angle clockwise from the leftmost
                // direction, and because forward is a unit vector the ball's speed vector has
                // length THREE_FIRE_BALL_SPEED.
                dir[i] = Quaternion.Euler(0, i * CerberliskParameter.THREE_FIRE_BALL_ANGLE, 0) * startScale;
                GameObject ball = Pool.sAllocate("SW2_Effect/B4_fireball", data.FireTransform.position, dir[i]);
                ParaHitCheckScript fireballScript = GameWorld.GetComponent<ParaHitCheckScript>(ball);
                fireballScript.Speed = CerberliskParameter.THREE_FIRE_BALL_SPEED * dir[i];
                fireballScript.SetDamageInfo(CerberliskParameter.GetInstance(), (int)CerberliskParameter.EDamageType.FIRE_BALL);
                fireballScript.Attacker = gameUnit;
                fireballScript.Reset();
            }

            data.InnerState++;
        }

        StartIdleWhenAnimFinish(player);        
    }

    public override void End(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;

        player.CerberliskSkill.PreFireVfx.SetActive(false);
        player.StopSound(AudioName.CERBERLISK_PRE_FIRE);
    }

    /// <summary>
    /// Per-unit data returned by GetData, so every unit in this state keeps its own volley counter
    /// and fire point.
    /// </summary>
    public class MyData : GameUnitStateData
    {
        public int InnerState;
        public Transform FireTransform;
    }


    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {
    }
}
