/*
 * Runs a boss rush over a fixed 20 units in four phases. Phase 0 plays the wind-up clip. Phase 1
 * moves fast until within DASH_LOCK_DISTANCE of the end. Phase 2 moves at a second speed until 20
 * units are covered. Phase 3 plays the recovery clip before idle. Start sets the target 20 units
 * ahead and, in boss-vs-player mode, sends it from the owning client. Only the owner moves and
 * counts distance, and it sends the switch to phase 3, which ChangeInnerState applies on other
 * copies.
 */
using UnityEngine;

public class PlayerDeadEyeRushAttackState : PlayerBossState
{
    /// <summary>
    /// Kept in StateData under this state object, so each unit has its own copy that is reused on
    /// every later entry.
    /// </summary>
    public class MyData : GameUnitStateData
    {
        public int InnerState;
        public GameObject Vfx;
        public float MoveDistance;
    }

    public override void Start( GameUnit gameUnit)
    {
        // The data is created on first entry only, so the fields are reset below each time. Update
        // and End index StateData directly and rely on Start having run for this unit.
        if (!gameUnit.StateData.ContainsKey(this))
        {
            gameUnit.StateData.Add(this, new MyData());
        }

        MyData data = gameUnit.StateData[this] as MyData;
        data.InnerState = 0;
        data.MoveDistance = 0;

        Player player = (Player)gameUnit;
        player.PlayAnimation(AnimationString.BOSS_DASH01, WrapMode.ClampForever);
        player.GetAnimationObject().animation[AnimationString.BOSS_DASH01].speed = DeadEyeParameter.DEAD_EYE_PLAYER_BOSS_ANIMATION_SPEED[4];
        Pool.sAllocate("SW2_Effect/B2_Dash01_smoke", player.GetPosition());

        // The target is a point 20 units straight ahead, the same length the phases below measure
        // with MoveDistance.
        player.SetTargetPosition(player.GetPosition() + player.GetTransform().forward * 20f);

        if (player.IsLocal() && GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
        {
            PlayerBossChangeTargetPositionRequest req = new PlayerBossChangeTargetPositionRequest(player.GetChannelID(), player.GetTargetPosition(), player.GetPosition());
            GameApp.GetInstance().GetNetworkManager().SendRequest(req);
        }
    }

   

    public override void Update(GameUnit gameUnit)
    {
        MyData data = gameUnit.StateData[this] as MyData;
        Player player = (Player)gameUnit;
        sDashAttack dash = player.DashAttackParameter;

        if (data.InnerState == 0)
        {
            // The wind-up ends once CurrentAnimTime reaches 1 rather than on a finish check; then
            // the loop clip starts, the attack is reset and the dash smoke is attached at the
            // boss's origin.
            if (player.CurrentAnimTime >= 1f)
            {
                data.InnerState++;
                player.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
                player.ResetAttack(player.DeadEyeSkill.DashAttackSkill);
                data.Vfx = Pool.sGetInstance().Allocate("SW2_Effect/B2_Dash02_smoke");
                data.Vfx.transform.parent = player.GetTransform();
                data.Vfx.transform.localPosition = Vector3.zero;
            }
        }
        else if (data.InnerState == 1)
        {
            player.CheckHit2(player.DeadEyeSkill.DashAttackSkill);

            if (player.IsLocal())
            {
                player.SimpleMoveWithGravity(player.GetTransform().forward * dash.DASH_SPEED[0]);
                data.MoveDistance += dash.DASH_SPEED[0] * Time.deltaTime;
            }

            // With DASH_LOCK_DISTANCE at 5, phase 1 ends at 15 units and phase 2 covers the last
            // 5. MoveDistance grows only on the local unit.
            if (data.MoveDistance >= 20f - dash.DASH_LOCK_DISTANCE)
            {
                data.InnerState++;
            }
        }
        else if (data.InnerState == 2)
        {
            player.CheckHit2(player.DeadEyeSkill.DashAttackSkill);

            if (player.IsLocal())
            {
                {
                    player.SimpleMoveWithGravity(player.GetTransform().forward * dash.DASH_SPEED1[0]);
                    data.MoveDistance += dash.DASH_SPEED1[0] * Time.deltaTime;
                }

                // This check sits inside the local-only branch, so only the owner ends the run and
                // sends phase 3.
                if (data.MoveDistance >= 20f)
                {
                    data.InnerState++;
                    Pool.sGetInstance().Deallocate(data.Vfx);
                    // Cleared after release so the field never points at an object already handed
                    // back to the pool.
                    data.Vfx = null;
                    player.PlayAnimation(AnimationString.BOSS_DASH03, WrapMode.ClampForever);

                    if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
                    {
                        PlayerBossStateInnerStateRequest req = new PlayerBossStateInnerStateRequest(this, data.InnerState);
                        GameApp.GetInstance().GetNetworkManager().SendRequest(req);
                    }
                }
            }
        }
        else if (data.InnerState == 3)
        {
            player.CheckHit2(player.DeadEyeSkill.DashAttackSkill);
            // Hit checks continue through the recovery, while movement stops once CurrentAnimTime
            // passes 0.6.
            if (player.IsLocal() && player.CurrentAnimTime <= 0.6f)
            {
                player.SimpleMoveWithGravity(player.GetTransform().forward * dash.DASH_SPEED1[0]);
            }

            StartIdleWhenAnimFinish(player);
        }
    }

    public override void End(GameUnit gameUnit)
    {
        MyData data = gameUnit.StateData[this] as MyData;
        Pool.sGetInstance().Deallocate(data.Vfx);
        data.Vfx = null;
    }

    public override void ChangeInnerState(Player player, int innerState)
    {
        // Messages for a unit that never entered this state find no data and are ignored. Only
        // phase 3 is applied, mirroring the owner's release of the smoke and its switch to the
        // recovery clip.
        if (player.StateData.ContainsKey(this))
        {
            MyData data = player.StateData[this] as MyData;
            if (innerState == 3)
            {
                Pool.sGetInstance().Deallocate(data.Vfx);
                data.Vfx = null;
                player.PlayAnimation(AnimationString.BOSS_DASH03, WrapMode.ClampForever);
                data.InnerState = 3;
            }
        }
    }
}
