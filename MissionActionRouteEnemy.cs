/*
 * Spawns an enemy that walks a scripted route and links it to a kill-route mission. LoadConfig
 * reads the enemy type, route start number, hit points and elite flag. LevelStart finds the route
 * object by name, rewinds it and resets the shared spawn index. StartAction spawns at the route
 * start, overrides hit points, switches the enemy into route state and hands it and the route's
 * final point to the kill-route mission.
 */
using UnityEngine;

public class MissionActionRouteEnemy : MissionAction
{
    public MissionActionRouteEnemy()
    {
        
    }
    // genreate a short that will not be used by any other enemy
    public static short RouteEnemyIndex = 10000;


    public override void LoadConfig()
    {
        GameDataTable dataTable = GetDataTable();

        for (int row = 0; row < dataTable.Count; ++row)
        {
            int id = dataTable.GetInt(row, 0);
            // There is no break here, so if several rows share this ID, the last one wins.
            if (id == ID)
            {
                string valueString = dataTable.GetString(row, 1);
                if (System.Enum.IsDefined(typeof(EnemyType), valueString))
                {
                    type = (EnemyType)System.Enum.Parse(typeof(EnemyType), valueString, true);
                }
                else
                {
                    Debug.LogError("[INVALID ENEMY TYPE]: ID = " + ID + ", row = " + row + ", col = 1, value = " + valueString);
                }
     
                startPoint = dataTable.GetInt(row, 2);
                HP = dataTable.GetInt(row, 3);
                isElite = dataTable.GetBoolean(row, 4);
            }
        }
    }

    public override void LevelStart()
    {
        GameObject[] routeObjects = GameObject.FindGameObjectsWithTag(TagName.ACTION_ENEMY_ROUTE);
        string name = MissionNamePrefix.ACTION_ROUTEENEMY + startPoint;
        foreach(GameObject go in routeObjects)
        {
            if(go.name == name)
            {
                script =go.GetComponent<MissionEnemyRouteScript>();
                // it is required tp reset the currentIndex back to 0;
                script.currentIndex = 0;
            }
        }

        // Resets the static spawn id shared by all route actions, so each level starts from 10000
        // and each spawn takes the next id.
        RouteEnemyIndex = 10000;
    }

    public override void StartAction()
    {
        if (GameApp.GetInstance().GetGameWorld() != null )
        {
            Enemy enemy = GameApp.GetInstance().GetGameWorld().SpawnEnemy(
                type,
                RouteEnemyIndex,
                script.transform.position, isElite, false, 1, GameApp.GetInstance().GetGameWorld().DifficultyLevel);
            RouteEnemyIndex++;
            // Both max and current hit points are overwritten with the table value after spawning.
            enemy.MaxHp = HP;
            enemy.Hp = HP;
            enemy.currentRouteScript = script;
            enemy.SetState(Enemy.ROUTE_STATE, true);
            GameObject lastRoutePoint = script.PathPoints[script.PathPoints.Count - 1];
            MissionKillRouteEnemy killRouteMission = null;
            // Only the first five stage missions are searched, and the first kill-route mission
            // found is used.
            for (int index = 0; index < 5; ++index)
            {
                Mission mission = MissionManager.GetInstance().GetCurrentStageMission(index);
                if (mission.Type == MissionType.KILL_ROUTE_ENEMY)
                {
                    killRouteMission = mission as MissionKillRouteEnemy;
                    break;
                }
            }
            if (killRouteMission != null)
            {
                killRouteMission.SetFlag(enemy);
                // The destination is the last point of the route path.
                killRouteMission.SetDestination(lastRoutePoint);

            }
        }
    }

    private int startPoint;
    private int HP;
    private MissionEnemyRouteScript script;
    private bool isElite;
    private EnemyType type = EnemyType.NA;
}
