/*
 * Base class for enemy states, with empty start, per-frame and end hooks for subclasses to
 * override. By default a hit switches the enemy to its got-hit state. It also offers two helpers:
 * one turns toward the target at a capped rate, and one picks a dash end point that stops short of
 * walls, starts the move and, in multiplayer, sends that point from the master.
 */
using UnityEngine;

public abstract class EnemyState : GameUnitState
{
    public virtual void Start(Enemy enemy)
    {
    }

    public virtual void Update(Enemy enemy, float deltaTime)
    {
    }

    public virtual void End (Enemy enemy)
    {
    }

    public virtual void OnHit(Enemy enemy)
    {
        enemy.SetState(Enemy.GOTHIT_STATE, true);
    }

    /// <summary>
    /// Until IsReachLookAtAngle reports true, this only polls it. After that, each frame turns at
    /// most radianSpeed times deltaTime radians, so pi radians per second at 60 fps gives about
    /// 0.052 per frame. The flag is never reset here.
    /// </summary>
    public void LookAtTargetPosition(Enemy enemy, float radianSpeed)
    {
        if (!enemy.IsStateRotateFinish)
        {
            enemy.IsStateRotateFinish = enemy.IsReachLookAtAngle();
        }
        else
        {
            enemy.SetCanTurn(false);
            Vector3 dir = enemy.GetTargetPosition() - enemy.GetPosition();
            dir = Vector3.RotateTowards(enemy.GetTransform().forward, dir, radianSpeed * Time.deltaTime, 10000f);
            // Clearing y after the rotation keeps LookAt on the horizontal plane.
            dir.y = 0f;
            enemy.GetTransform().LookAt(enemy.GetPosition() + dir);
        }
    }

    /// <summary>
    /// The dash runs past the target by DASH_OVER_DISTANCE unless a wall is hit. Then it stops
    /// wallDistance before the wall, and never less than zero. For a target 10 away, overshoot 5
    /// and wallDistance 1, the ray is 16 long. A wall at 12 gives 11, and no wall gives 15.
    /// </summary>
    public Vector3 ChooseDashOverPoint(EnemyBoss enemy, sDashAttack dashParam, int innerState, float wallDistance)
    {
        Vector3 planarDirection = enemy.GetTargetPosition() - enemy.GetPosition();
        float distance = planarDirection.magnitude;
        planarDirection = planarDirection.normalized;

        Ray ray = new Ray(enemy.GetPosition() + new Vector3(0f, 0.5f, 0f), planarDirection);
        int layerMask = 1 << PhysicsLayer.WALL_AGAINST_PALYER;
        RaycastHit hitInfo;

        if (Physics.Raycast(ray, out hitInfo, distance + dashParam.DASH_OVER_DISTANCE + wallDistance, layerMask))
        {
            distance = Mathf.Max(0f, (enemy.GetPosition() + new Vector3(0f, 0.5f, 0f) - hitInfo.point).magnitude - wallDistance);
        }
        else
        {
            distance += dashParam.DASH_OVER_DISTANCE;
        }

        Vector3 nextDestination = enemy.GetPosition() + planarDirection * distance;
        // The mind-state value indexes DASH_SPEED1, so it must be within that array.
        float speed = dashParam.DASH_SPEED1[enemy.GetMindStateInt()];
        enemy.MoveToward(nextDestination, speed);

        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && enemy.IsMasterPlayer)
        {
            // Code 13 carries the inner state as a byte and then the destination, so other clients
            // dash to the same point.
            EnemyStateDataRequest req = new EnemyStateDataRequest(enemy.EnemyID, enemy.GetConditionStateId(this), 13);
            req.Data.AddByte((byte)innerState);
            req.Data.AddVector3(nextDestination);
            GameApp.GetInstance().GetNetworkManager().SendRequest(req);
        }
		
		return nextDestination;
    }
}
