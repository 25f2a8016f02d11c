/*
 * Runs a player-controlled boss dash in three phases. Phase 0 plays the wind-up clip until it
 * finishes. Phase 1 loops the dash clip and checks hits, and on the owning client moves the boss
 * forward while adding up distance until it reaches Distance. Phase 2 plays the recovery clip and
 * the hit sound, keeps moving for the early part of the clip and hands off to idle when the clip
 * ends. In boss-vs-player mode the owner sends the move into phase 2 over the network, and
 * ChangeInnerState applies it on other copies.
 */
using UnityEngine;

public class PlayerCerberliskDashState : PlayerBossState
{
    /// <summary>
    /// Total distance of phase 1, measured by MoveDistance.
    /// </summary>
    public const float Distance = 40.0f;

    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        MyData data = GetData<MyData>(gameUnit);

        data.InnerState = 0;
        // DashSmoke2 is cleared on every entry, so End never releases an object from an earlier
        // dash.
        data.DashSmoke2 = null;
        data.MoveDistance = 0;
        player.PlayAnimation(AnimationString.BOSS_DASH01, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.BOSS_DASH01].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[4];
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        MyData data = GetData<MyData>(gameUnit);

        sDashAttack dash = player.DashAttackParameter;

        RestrictRotationSpeed(player, CerberliskParameter.DASH_ROTATE_SPEED);

        if (data.InnerState == 0)
        {
            if (player.IsAnimationFinish())
            {
                data.InnerState = 1;
                player.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
                player.GetAnimationObject().animation[AnimationString.BOSS_DASH02].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[4];
                
                player.ResetAttack(player.CerberliskSkill.DashAttackSkill);

                player.PlaySoundLoop(AudioName.CERBERLISK_DASH02);
            }
        }
        else if (data.InnerState == 1)
        {
            player.CheckHit2(player.CerberliskSkill.DashAttackSkill);

            // Only the local unit moves and counts distance, so a remote copy stays in phase 1
            // until ChangeInnerState is called with 2.
            if (player.IsLocal())
            {
                player.SimpleMoveWithGravity(player.GetTransform().forward * dash.DASH_SPEED[0]);
                // Distance is added from nominal speed times deltaTime, not from actual movement,
                // so a dash that is blocked still ends after the same time; with DASH_SPEED[0] at
                // 20 and Distance 40 that is about two seconds.
                data.MoveDistance += dash.DASH_SPEED[0] * Time.deltaTime;

                if (data.MoveDistance >= Distance)
                {
                    data.InnerState++;
                    player.PlayAnimation(AnimationString.BOSS_DASH03, WrapMode.ClampForever);
                    player.GetAnimationObject().animation[AnimationString.BOSS_DASH03].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[4];

                    player.PlaySound(AudioName.CERBERLISK_3HIT);

                    if (player.IsLocal() && GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
                    {
                        // The request carries the new phase value 2 for this state, which is the
                        // only value ChangeInnerState accepts.
                        PlayerBossStateInnerStateRequest req = new PlayerBossStateInnerStateRequest(this, data.InnerState);
                        GameApp.GetInstance().GetNetworkManager().SendRequest(req);
                    }

                    player.StopSound(AudioName.CERBERLISK_DASH02);
                }
            }
        }
        else if (data.InnerState == 2)
        {
            // Recovery movement uses the second speed table and stops once CurrentAnimTime passes
            // 0.6, while the clip keeps playing until idle takes over.
            if (player.IsLocal() && player.CurrentAnimTime <= 0.6f)
            {
                player.SimpleMoveWithGravity(player.GetTransform().forward * dash.DASH_SPEED1[0]);
            }

            StartIdleWhenAnimFinish(player);
        }
    }

    public override void End(GameUnit gameUnit)
    {
        var data = GetData<MyData>(gameUnit);

        if (data.DashSmoke2 != null)
        {
            Pool.sGetInstance().Deallocate(data.DashSmoke2);
        }
        gameUnit.StopSound(AudioName.CERBERLISK_DASH02);
    }

    /// <summary>
    /// Mirrors the local move into phase 2: it sets the phase, releases any held smoke, starts the
    /// recovery clip at the same speed and swaps the loop sound for the hit sound. Any other value
    /// is only logged as an error and changes nothing.
    /// </summary>
    public override void ChangeInnerState(Player player, int innerState)
    {
        MyData data = GetData<MyData>(player);
        if (innerState == 2)
        {
            data.InnerState = 2;

            if (data.DashSmoke2 != null)
            {
                Pool.sGetInstance().Deallocate(data.DashSmoke2);
            }

            player.PlayAnimation(AnimationString.BOSS_DASH03, WrapMode.ClampForever);
            player.GetAnimationObject().animation[AnimationString.BOSS_DASH03].speed = CerberliskParameter.CERBERLISK_PLAYER_BOSS_ANIMATION_SPEED[4];

            player.StopSound(AudioName.CERBERLISK_DASH02);
            player.PlaySound(AudioName.CERBERLISK_3HIT);
        }
        else
        {
            Debug.LogError("ChangeInnerState " + innerState);
        }
    }



    public class MyData : GameUnitStateData
    {
        public int InnerState;
        public Vector3 DashTarget;
        public GameObject DashSmoke2;
        public float MoveDistance;
    }


    public override void DoResponse(GameUnit gameUnit, BytesBuffer buffer)
    {
    }
}
