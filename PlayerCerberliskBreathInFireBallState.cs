/*
 * Runs a player-controlled boss attack that first sucks nearby enemies toward the boss and then
 * fires fans of fireballs. Start starts the "suckfireball" clip at speed index 6, resets the mouth
 * attack, turns on the wind and fire charge effects with their looping sounds, and makes sure the
 * suction effect is off. Each Update limits turning and plays a sound at 0.15. Inside a window of
 * clip time it runs the suction effect and pulls the local player in a cone toward the boss, and
 * outside the window it turns the suction off. It checks mouth collider hits every frame and fires
 * volleys at set trigger times, then hands off to idle when the clip ends.
 */
using UnityEngine;

public class PlayerCerberliskBreathInFireBallState : PlayerBossState
{
    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        MyData data = GetData<MyData>(gameUnit);

        data.InnerState = 0;

        data.FireTransform = player.CerberliskSkill.FirePosition;
        player.PlayAnimation("suckfireball", WrapMode.ClampForever);
        player.GetAnimationObject().animation["suckfireball"].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[6];

        player.ResetAttack(player.CerberliskSkill.MouthAttackSkill2);
        player.CerberliskSkill.PreFireVfx.SetActive(true);
        player.CerberliskSkill.PreWindVfx.SetActive(true);
        player.CerberliskSkill.BreatheInVfx.SetActive(false);

        player.PlaySoundLoop(AudioName.CERBERLISK_PRE_WIND);
        player.PlaySoundLoop(AudioName.CERBERLISK_PRE_FIRE);
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        MyData data = GetData<MyData>(gameUnit);

        RestrictRotationSpeed(player, CerberliskParameter.BREATHE_FIRE_BALL_ROTATE_SPEED);

        if (player.IsAnimationTriggered(0.15f))
        {
            player.PlaySound(AudioName.CERBERLISK_3FIREBALL);
        }

        // The window runs from BREATHE_FIRE_BALL_TIME.x to .y inclusive on CurrentAnimTime. The
        // activeSelf checks turn effects and sounds on or off only when the window is entered or
        // left, not on every frame inside it.
        if (player.CurrentAnimTime >= CerberliskParameter.BREATHE_FIRE_BALL_TIME.x && player.CurrentAnimTime <= CerberliskParameter.BREATHE_FIRE_BALL_TIME.y)
        {
            if (player.CerberliskSkill.PreWindVfx.activeSelf)
            {
                player.CerberliskSkill.PreWindVfx.SetActive(false);
                player.StopSound(AudioName.CERBERLISK_PRE_WIND);
            }
               
            if (!player.CerberliskSkill.BreatheInVfx.activeSelf)
            {
                player.CerberliskSkill.BreatheInVfx.SetActive(true);                

                player.PlaySoundLoop(AudioName.CERBERLISK_PUSH);
            }
                

            // Only the local player is moved, and only when it is not the boss, so the boss is
            // never pulled by its own suction.
            Player localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
            if (!localPlayer.IsBoss)
            {
                // The offset is taken into the boss's local frame, where z points ahead and x to
                // the side. The test needs the target within the radius (comparing squared lengths
                // avoids a square root), in front, and with |x/z| below tan of half
                // BREATHE_IN_ANGLE. With an angle of 60, tan 30 is about 0.577: x=2, z=5 gives 0.4
                // and is pulled, while x=4, z=5 gives 0.8 and is not.
                Vector3 localPlayerDir = player.GetTransform().InverseTransformDirection(localPlayer.GetPosition() - player.GetPosition());
                float dis = localPlayerDir.sqrMagnitude;
                // The z > 0 test comes before the division, so x/z is only computed for a positive
                // z.
                if (dis <= CerberliskParameter.BREATHE_IN_RADIUS_SQR && localPlayerDir.z > 0 && Mathf.Abs(localPlayerDir.x / localPlayerDir.z) < Mathf.Tan(Mathf.Deg2Rad*CerberliskParameter.BREATHE_IN_ANGLE/2))
                {
                    // The pull aims at the left head and drops the vertical part, so the player
                    // slides horizontally by BREATHE_IN_SPEED times deltaTime each frame, a rate
                    // that does not depend on frame rate.
                    var dir = player.CerberliskSkill.LeftHeadTransform.position - localPlayer.GetPosition();
                    dir.y = 0;
                    localPlayer.MoveDelta(dir.normalized * Time.deltaTime * CerberliskParameter.BREATHE_IN_SPEED);
                }
            }
        }
        else
        {
            if (player.CerberliskSkill.BreatheInVfx.activeSelf)
            {
                player.CerberliskSkill.BreatheInVfx.SetActive(false);
                player.StopSound(AudioName.CERBERLISK_PUSH);
            }
                
        }

        player.CheckColliderHit(player.CerberliskSkill.MouthAttackSkill2);

        // The volley count is capped by THREE_FIRE_BALL_TIMES while trigger times come from
        // BREATHE_FIRE_BALL_FIRE_TIME, and the bound check runs first so that table is never read
        // at or past the cap.
        if (data.InnerState < CerberliskParameter.THREE_FIRE_BALL_TIMES && player.IsAnimationTriggered(CerberliskParameter.BREATHE_FIRE_BALL_FIRE_TIME[data.InnerState]))
        {
            if (player.CerberliskSkill.PreFireVfx.activeSelf)
            {
                player.CerberliskSkill.PreFireVfx.SetActive(false);
                player.StopSound(AudioName.CERBERLISK_PRE_FIRE);
            }
                

            int ballnum;
            Vector3 startScale = player.GetTransform().forward;
            // Even volleys fire THREE_FIRE_BALL_NUM balls and odd volleys one more, with the start
            // turned left by half the spread; for NUM 3 and angle 10 that gives -10, 0, 10 and
            // then -15, -5, 5, 15 degrees.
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
            // Dropping the y part keeps the fireballs level even if the boss is tilted. The vector
            // is not renormalised, so a tilted facing also shortens the speed.
            startScale.y = 0;
            Vector3[] dir = new Vector3[ballnum];
            for (int i = 0; i < ballnum; i++)
            {
                dir[i] = Quaternion.Euler(0, i * CerberliskParameter.THREE_FIRE_BALL_ANGLE, 0) * startScale;
                // The ball is allocated without a direction; its travel comes only from the Speed
                // set below.
                GameObject ball = Pool.sAllocate("SW2_Effect/B4_fireball", data.FireTransform.position);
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

        // All three effects and all three looping sounds are shut off here, since the state can
        // end at any point in the window or before the first volley.
        player.CerberliskSkill.PreFireVfx.SetActive(false);
        player.CerberliskSkill.PreWindVfx.SetActive(false);
        player.CerberliskSkill.BreatheInVfx.SetActive(false);
        
        player.StopSound(AudioName.CERBERLISK_PUSH);
        player.StopSound(AudioName.CERBERLISK_PRE_FIRE);
        player.StopSound(AudioName.CERBERLISK_PRE_WIND);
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
