/*
 * Plays a configurable animation, looping or clamped, and turns toward the target once at start if
 * IsLookAtTarget is set. Update plays Sound when the animation reaches SoundTime. A null Sound
 * keeps the state silent.
 */
using UnityEngine;

public class EnemyPlayAnimState : EnemyState
{
    public string AnimName;
    public bool IsLoop;
    public bool IsLookAtTarget;
    public string Sound;
    public float SoundTime;

    public override void Start(Enemy enemy)
    {
        enemy.PlayAnimation(AnimName, IsLoop ? WrapMode.Loop : WrapMode.ClampForever);

        if (IsLookAtTarget)
        {
            enemy.LookAtTargetHorizontal();
        }
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        if (Sound != null && enemy.IsAnimationTriggered(SoundTime))
        {
            enemy.PlaySound(Sound);
        }
    }
}
