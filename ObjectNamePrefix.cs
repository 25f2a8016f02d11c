/*
 * Holds spawn point name prefixes. Each FULL entry is PlayerSpawnPoints/ plus the matching short
 * prefix, so change both together.
 */
using System;

/* Subject : Object only used in prefab
 * **/
public class ObjectNamePrefix
{
    public ObjectNamePrefix()
    {
        
    }

    // Scene - Prefab structure setting
    // Node name structure [T#-Object-category-index]
    public static string PLAYER_SPAWN_POINT_FULL_PATH = "PlayerSpawnPoints/SP_";
    public static string TEAM_SPAWN_POINT_FULL_NAME = "PlayerSpawnPoints/Team_";
    public static string PLAYER_SPAWN_POINT = "SP_";
    public static string TEAM_SPAWN_POINT = "Team_";
}
