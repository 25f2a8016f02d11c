/*
 * Walks an enemy along the waypoints of its route script, waiting at each one, with an HP bar
 * shown above it, and links it to a kill-route mission. On reaching the next point, the state
 * advances the index and sets ROUTE_STATE again. The isGoingToNextPoint flag tells End whether it
 * is a hand-off between points or a real exit. Only a real exit removes the radar point and the
 * bar and counts a kill. Its fields live on the state object itself, not in per-enemy StateData.
 */
using UnityEngine;

public class RouteState : EnemyState {
    private float waitStartTime;
    private bool isGoingToNextPoint;
    private MissionKillRouteEnemy currentMission;
    private ProtectedItemHpScript hpScript;
	
	public  RouteState()
	    : base()
	{
	}
	
	public override void Start(Enemy enemy)
    {
        if (enemy.currentRouteScript != null)
        {
            // The wait timer restarts at each point.
            waitStartTime = Time.time;
            isGoingToNextPoint = false;
            enemy.PlayAnimation(AnimationString.ENEMY_IDLE, WrapMode.Loop);
        }
        else
        {
            Debug.LogError("找不到当前路径点！");
        }

        // Takes the first KILL_ROUTE_ENEMY mission among slots 0 to 4; if none matches,
        // currentMission keeps its earlier value.
        for (int i = 0; i < 5; i++)
        {
            Mission m = MissionManager.GetInstance().GetCurrentStageMission(i);
            if (m.Type == MissionType.KILL_ROUTE_ENEMY ) {
                currentMission = m as MissionKillRouteEnemy;
                break;
            }
        }

        // The bar is created only when none exists, and it survives point hand-offs because End
        // keeps it then.
        if (hpScript == null) {
            GameObject g = Object.Instantiate(Resources.Load(EffectName.ENEMY_HP_BAR), enemy.GetPosition(), Quaternion.identity) as GameObject;
            g.transform.parent = enemy.GetTransform();
            g.transform.localPosition = new Vector3(0, 3.5f, 0);
            hpScript = g.GetComponent<ProtectedItemHpScript>();
        }
	}

    public override void Update(Enemy enemy, float deltaTime)
    {
        // Fill is Hp over MaxHp, for example 30 of 120 gives 0.25.
        hpScript.SetHpFillAmount((float)enemy.Hp / (float)enemy.MaxHp);
        if (Time.time - waitStartTime >= enemy.currentRouteScript.GetWaitTime())
        {
            if (!enemy.currentRouteScript.isTheLastPoint())
            {
                enemy.MoveToward(enemy.currentRouteScript.GetNextPointPosition(), enemy.currentRouteScript.GetSpeed());
                enemy.PlayRunAnimation();

                Vector3 nextPoint = enemy.currentRouteScript.GetNextPointPosition();
                // The height is flattened so that only horizontal distance counts toward the
                // 3-unit arrival check.
                nextPoint.y = enemy.GetPosition().y;

                if (Vector3.Distance(nextPoint, enemy.GetPosition()) < 3)
                {
                    enemy.currentRouteScript.currentIndex++;
                    isGoingToNextPoint = true;
                    enemy.SetState(Enemy.ROUTE_STATE, true);
                }
            }
            else
            {
                // At the last point the mission is failed on every frame after the wait ends.
                if (currentMission != null) {
                    currentMission.FailTheMission();
                }
            }
            
        }
    }

    public override void End(Enemy enemy)
    {
        enemy.StopNavMesh();
        // Only a real exit from the route removes the radar point, destroys the bar and counts a
        // kill.
        if (!isGoingToNextPoint) {
            GameApp.GetInstance().GetGameWorld().RemoveRadarPointByTransform(enemy.GetTransform());
            UnityEngine.Object.Destroy(hpScript.gameObject);
            hpScript = null;

            if (currentMission != null) {
                currentMission.AddKillNum();
            }
        }
    }
}
