/*
 * Plays a three-stage melee combo, each stage with its own main clip, secondary "_point" clip,
 * turn limit and attack. Start resets the stage to 0, starts "3hit01" and "3hit01_point" at speed
 * index 2 and resets the first attack. On each Update the current stage limits turning and checks
 * hits for its attack. When its clip finishes, stage 0 or 1 moves to the next stage, starting that
 * stage's clip pair and resetting its attack. The last stage hands off to idle when its clip ends.
 * The hit sound plays at a fixed trigger point in each stage.
 */
using UnityEngine;

public class PlayerCerberlisk3HitAttackState : PlayerBossState
{
    public override void Start(GameUnit gameUnit)
    {
        MyData data = GetData<MyData>(gameUnit);
        data.InnerState = 0;
        Player player = gameUnit as Player;
        player.PlayAnimation("3hit01", WrapMode.ClampForever);
        player.GetAnimationObject().animation["3hit01"].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[2];
        player.PlaySecondAnimation("3hit01_point");
        player.GetAnimationObject().animation["3hit01_point"].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[2];

        player.ResetAttack(player.CerberliskSkill.ThreeHitAttack1);
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        MyData data = GetData<MyData>(gameUnit);       
        // InnerState 0, 1 and 2 select the stage; no other value is ever set here, so Update does
        // nothing outside that range.
        if (data.InnerState == 0)
        {
            RestrictRotationSpeed(player, CerberliskParameter.THREE_ATTACK_ROTATE_SPEED1);
            player.CheckHit2(player.CerberliskSkill.ThreeHitAttack1);
            if (player.IsAnimationFinish())
            {
                // The next stage's attack is reset in the same frame its clip starts, before the
                // next CheckHit2 call uses it.
                data.InnerState++;
                player.PlayAnimation("3hit02", WrapMode.ClampForever);
                player.PlaySecondAnimation("3hit02_point");
                player.ResetAttack(player.CerberliskSkill.ThreeHitAttack2);
            }

            if (player.IsAnimationTriggered((0.21f)))
            {
                player.PlaySound(AudioName.CERBERLISK_3HIT);
            }
        }
        else if (data.InnerState == 1)
        {

            RestrictRotationSpeed(player, CerberliskParameter.THREE_ATTACK_ROTATE_SPEED2);
            player.CheckHit2(player.CerberliskSkill.ThreeHitAttack2);
            if (player.IsAnimationFinish())
            {
                data.InnerState++;
                player.PlayAnimation("3hit03", WrapMode.ClampForever);
                player.PlaySecondAnimation("3hit03_point");
                player.ResetAttack(player.CerberliskSkill.ThreeHitAttack3);
            }
            if (player.IsAnimationTriggered((0.54f)))
            {
                player.PlaySound(AudioName.CERBERLISK_3HIT);
            }
        }
        else if (data.InnerState == 2)
        {
            RestrictRotationSpeed(player, CerberliskParameter.THREE_ATTACK_ROTATE_SPEED3);
            player.CheckHit2(player.CerberliskSkill.ThreeHitAttack3);

            // The final stage does not advance InnerState; leaving the combo is left to the idle
            // hand-off when "3hit03" finishes.
            StartIdleWhenAnimFinish(player);
            if (player.IsAnimationTriggered((0.51f)))
            {
                player.PlaySound(AudioName.CERBERLISK_3HIT);
            }
        }
    }

    public override void End(GameUnit gameUnit)
    {
        // Each stage starts a secondary "_point" clip, so End stops whichever one is playing,
        // however the state is left.
        gameUnit.StopSecondAnimation();
    }

    public class MyData : GameUnitStateData
    {
        public int InnerState;
    }


    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {
    }
}
