/*
 * Plays the four-ray animation and turns the boss toward its target each frame, while a
 * DeadEye4LaserComponent, keyed by this state, times and fires the individual lasers.
 */
using UnityEngine;

public class DeadEye4LaserState : EnemyState
{
    private DeadEye4LaserComponent componnet = new DeadEye4LaserComponent();

    public DeadEye4LaserState()
    {

    }

    public override void Start(Enemy enemy)
    {
        enemy.PlayAnimation(AnimationString.DEAD_EYE_4_RAY, WrapMode.ClampForever);
        enemy.LookAtTargetHorizontal();
        componnet.Start(enemy, this);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        DeadEye4LaserComponent.MyData data = enemy.StateData[this] as DeadEye4LaserComponent.MyData;
        LookAtTargetPosition(enemy, DeadEyeParameter.DEAD_EYE_4_RAY_ROTATE_SPEED);
        componnet.Update(enemy, this);
    }

    public override void End(Enemy enemy)
    {
    }
}
