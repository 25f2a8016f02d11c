/*
 * Jump state for a boss player whose vertical motion is timed to the jump clip. Start solves
 * gravity and launch speed so the arc peaks at BossJumpHeight and comes back down when the clip
 * ends. Update moves the local player along that arc plus horizontal input once the clip passes
 * JumpTime.x, pins the shadow at its take-off height, and returns to idle when the unit is
 * grounded and the clip has finished. Per-unit values live in MyData inside the unit's StateData,
 * keyed by this state.
 */
using UnityEngine;

internal class PlayerBossJumpState : PlayerBossState
{
    private class MyData : GameUnitStateData
    {
        public Vector3 UpSpeed;
        public float Gravity;
        public float ShadowHeight;
    }

    public PlayerBossJumpState()
    { }

    public override void Start(GameUnit gameUnit)
    {
        Player player = (Player)gameUnit;

        if (!gameUnit.StateData.ContainsKey(this))
        {
            gameUnit.StateData.Add(this, new MyData());
        }
        MyData data = gameUnit.StateData[this] as MyData;

        player.PlayAnimation(AnimationString.ENEMY_JUMP, WrapMode.ClampForever);

        // Airborne time t is the clip length minus the take-off time. Peaking at height h after
        // t/2 requires g = 8h/t² and v0 = g·t/2; for h = 5 and t = 1 this gives gravity -40 and v0
        // = 20, and 20²/(2·40) = 5.
        float t = player.GetObject().animation[AnimationString.ENEMY_JUMP].length - player.JumpTime.x;
        data.Gravity = -8.0f * PlayerBossParameter.BossJumpHeight / (t * t);
        float v0 = -data.Gravity * 0.5f * t;
        data.UpSpeed = new Vector3(0, v0, 0);

        // The shadow's world height is captured at take-off so that Update can hold the shadow on
        // the ground while the body rises.
        data.ShadowHeight = player.Shadow.transform.position.y;
    }

    public override void Update(GameUnit gameUnit)
    {
        Player player = (Player)gameUnit;
        InputController input = player.inputController;
        MyData data = gameUnit.StateData[this] as MyData;

        if (player.IsLocal() && player.CurrentAnimTime >= player.JumpTime.x)
        {
            Vector3 forwardSpeed = input.inputInfo.moveDirection;
            forwardSpeed.y = 0;
            forwardSpeed = forwardSpeed.normalized;
            forwardSpeed *= player.JumpHorizontalSpeed;

            Vector3 deltaUpSpeed = data.UpSpeed;

            // Averaging the velocity from before and after this frame's gravity step makes each
            // step exact for constant acceleration.
            data.UpSpeed.y += data.Gravity * Time.deltaTime;
            deltaUpSpeed += data.UpSpeed;

            // 两端速度取平均值。
            deltaUpSpeed /= 2;
            forwardSpeed += deltaUpSpeed;
            player.SimpleMove(forwardSpeed);
        }

        // 锁定影子位置。
        Vector3 pp = player.Shadow.transform.position;
        pp.y = data.ShadowHeight;
        player.Shadow.transform.position = pp;

        // 修改影子位置。避免在半空中。
        if (player.Shadow.transform.localPosition.y > player.ShadowHeight)
        {
            Vector3 temp = player.Shadow.transform.localPosition;
            temp.y = player.ShadowHeight;
            player.Shadow.transform.localPosition = temp;
        }

        if (player.IsOnGround())
        {
            // Idle resumes only once the clip has also finished, and the shadow's local height is
            // restored to its default on landing.
            StartIdleWhenAnimFinish(player);

            Vector3 temp = player.Shadow.transform.localPosition;
            temp.y = player.ShadowHeight;
            player.Shadow.transform.localPosition = temp;
        }
    }
}
