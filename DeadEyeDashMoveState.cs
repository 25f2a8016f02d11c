/*
 * Runs a looping dash in which the DeadEye moves toward its target at a speed chosen by its mind
 * state. It checks dash hits every frame and carries a smoke effect parented to it. Start resets
 * the dash attack, starts the move and spawns the smoke. End stops navigation and destroys the
 * smoke.
 */
using UnityEngine;

public class DeadEyeDashMoveState : EnemyState
{
    public DeadEyeDashMoveState()
    {

    }

    public override void Start(Enemy enemy)
    {
        if (!enemy.StateData.ContainsKey(this))
        {
            enemy.StateData.Add(this, new MyData());
        }
        MyData data = enemy.StateData[this] as MyData;
        DeadEye deadEye = (DeadEye)enemy;
        sDashAttack dashAttack = deadEye.DashAttackParameter;
        enemy.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
        // DASH_SPEED is indexed by mind state, so it needs an entry for each one.
        enemy.MoveToward(enemy.GetTargetPosition(), dashAttack.DASH_SPEED[(int)deadEye.GetMindState()]);
        deadEye.ResetAttack(deadEye.mSkill.DashAttackSkill);

        GameObject vfxPrefab = Resources.Load("SW2_Effect/B2_Dash02_smoke") as GameObject;

        data.Vfx = (GameObject)Object.Instantiate(vfxPrefab, enemy.GetPosition(), Quaternion.identity);
        data.Vfx.transform.parent = enemy.GetTransform();


    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        enemy.CheckHit2(((DeadEye)enemy).mSkill.DashAttackSkill);

        // The dash sound plays twice per loop of the clip, at marks 0 and 0.5.
        if (enemy.IsAnimationTriggered(0) || enemy.IsAnimationTriggered(0.5f))
        {
            enemy.PlaySound(AudioName.DEADEYE_DASH);
        }
    }

    public override void End(Enemy enemy)
    {
        enemy.StopNavMesh();
        MyData data = enemy.StateData[this] as MyData;

        Object.Destroy(data.Vfx);


    }

    public class MyData : GameUnitStateData
    {
        public GameObject Vfx;
    }
}
