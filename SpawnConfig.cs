/*
 * Plain data classes for enemy waves. A SpawnConfig holds Rounds, and each Round lists
 * EnemySpawnInfo entries plus an intermission. EnemySpawnItem carries one enemy's type, source and
 * elite chance, along with a mission, round number and merge flag. SpawnParam holds spawn tuning
 * values with defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnConfig
{
    public SpawnConfig()
    {
    }

    /// <summary>
    /// This stays null until assigned, because the constructor leaves it empty.
    /// </summary>
    public List<Round> Rounds { get; set; } 
}


public class SpawnParam
{
    public int MaxEnemyCount = 14;
    public int MaxMergeEnemyCount = 20;
    public float SpawnInterval = 0.5f;
    public float MoveSpawnDistance = 20;
    public float StopSpawnDistance = 11;
    public float ActionSpawnRadiusNear2 = 3f;
    /// <summary>
    /// These radius fields have no readers here, so what they control is not set by this code.
    /// </summary>
    public float ActionSpawnRadiusNear1 = 6f;

    
    public float EnemyAcceleration = 1f;
    public float MaxEnemySpeed = 15f;
    
}

public class Round
{
    public Round()
    {
    }
    public List<EnemySpawnInfo> EnemyInfos { get; set; }
    public float intermission { get; set; }
}

public class EnemySpawnInfo
{
    public EnemySpawnInfo()
    {
        // Elite chance defaults to 5 for infos; EnemySpawnItem does not set it, so it starts at 0.
        EliteProbability = 5;
    }

    public EnemyType EType { get; set; }
    public int Count { get; set; }
    public SpawnFromType From { get; set; }
    public int EliteProbability { get; set; }
}

public class EnemySpawnItem
{
    public SpawnMissionType Mission { get; set; } 
    public EnemyType EType { get; set; }
    public SpawnFromType From { get; set; }
    public int Round;
    public bool CanMerge { get; set; }
    public float intermission;
    public int EliteProbability { get; set; }
}
