/*
 * Plays the roof death. Start runs the death timer, moves the boss to the default physics layer,
 * spawns a blood effect at its bip object and plays the clamped death animation and sound. It pays
 * cash and experience only in single-player and runs the roof-kill achievement check. Update calls
 * DoDead every frame.
 */
using UnityEngine;
public class DeadEyeRoofDeadState : EnemyState
{

    public override void Start(Enemy enemy)
    {

        enemy.mDeadTimer.Do();
        //show some VFX to tell player the boss is finished
        enemy.GetObject().layer = PhysicsLayer.DEFAULT;

        GameObject deadBlood = Resources.Load("_Old/_Effect/Dragon/dragon_dead_blood") as GameObject;
        GameObject.Instantiate(deadBlood, enemy.bipObject.transform.position, Quaternion.identity);


        enemy.PlayAnimation(AnimationString.DEAD_EYE_ROOF_DEAD, WrapMode.ClampForever);


        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            enemy.AddCashAndExpToPlayer();
        }

        enemy.PlaySound(AudioName.DEADEYE_DEAD);

        GameApp.GetInstance().GetUserState().Achievement.CheckAchievement_RoofKill();
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        enemy.DoDead();

    }



}
