/*
 * Plays the snowball animation and smoke as a spawn entrance, then at the trigger time throws the
 * same arcing big snowball as the attack state. This one aims at the local player rather than the
 * enemy's target, with no turning, and lands 6 units short. The launch speed and gravity are
 * worked out the same way.
 */
using UnityEngine;

public class FrostStoneBornState : EnemyState
{
	public override void Start(Enemy enemy)
	{
        enemy.PlayAnimation("snowball2", WrapMode.ClampForever);

        Pool.sAllocate("SW2_Effect/B3_Snowball02_smoke", enemy.GetPosition(), 4.0f);
	}

	public override void Update(Enemy enemy, float deltaTime)
	{
        if (enemy.IsAnimationTriggered(0.26f))
        {
            enemy.PlaySound(AudioName.FROSTSTONE_SNOWBALL2);
        }

        if (enemy.IsAnimationTriggered(FrostStoneParameter.BIG_SNOW_BALL_TRIGGER_TIME))
        {
            LocalPlayer localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();

            Vector3 startPosition = enemy.GetPosition() + enemy.GetTransform().forward * 4;
            Vector3 targetPosition = localPlayer.GetPosition();

            Vector3 deltaPosition = targetPosition - startPosition;
            deltaPosition.y = 0f;
            // Pulls the landing point 6 units back toward the enemy. A player 20 units away gives
            // a gap of 14. A player 4 units away flips the gap to 2 units behind the start. A zero
            // gap stays zero, because normalized returns zero for it.
            deltaPosition -= deltaPosition.normalized * 6f;

            Vector3 speed = deltaPosition / FrostStoneParameter.BIG_SNOW_BALL_TIME;
            // For time 2 and height 8, the acceleration is 4 and the added upward speed is 4,
            // matching the attack state.
            float accerleration = 2 * FrostStoneParameter.BIG_SNOW_BALL_HEIGHT / (FrostStoneParameter.BIG_SNOW_BALL_TIME * FrostStoneParameter.BIG_SNOW_BALL_TIME);

            speed += new Vector3(0f, accerleration * FrostStoneParameter.BIG_SNOW_BALL_TIME, 0f) / 2;

            GameObject bigSnowBall = Pool.sAllocate("SW2_Effect/B3_Snowball02_ball");
            bigSnowBall.transform.position = startPosition;
            // A pooled ball may already carry the script, so it is added only when missing.
            FrostStoneBigSnowBallScript bigSnowBallScript = bigSnowBall.GetComponent<FrostStoneBigSnowBallScript>();
            if (bigSnowBallScript == null)
            {
                bigSnowBallScript = bigSnowBall.AddComponent<FrostStoneBigSnowBallScript>();
            }
            bigSnowBallScript.Speed = speed;
            bigSnowBallScript.Gravity = -accerleration;
            bigSnowBallScript.SetDamageInfo(FrostStoneParameter.GetInstance(), (int)FrostStoneParameter.DamageParameterIndex.BIG_SNOW_BALL_DAMAGE);
            bigSnowBallScript.ExplodeRadius = FrostStoneParameter.BIG_SNOW_BALL_EXPLODE_RADIUS;
            bigSnowBallScript.Vfx = "SW2_Effect/B3_Snowball02_hit";
            bigSnowBallScript.VfxSound = AudioName.FROSTSTONE_SNOWBALL2_END;
            bigSnowBallScript.VfxDuration = 2f;
            bigSnowBallScript.Attacker = enemy;
            // Reset runs last, after speed, gravity, damage and effect fields are set.
            bigSnowBallScript.Reset();
        }
	}
}
