/*
 * Component holding a spawn point, team-mode flag, and stage and sub-stage ids defaulting to 1.
 */
using UnityEngine;

public class MissionIllegalLoad : MonoBehaviour
{
    public byte SpawnPoint;
    public bool isTeamMode;
    public byte StageId = 1;
    public byte SubStageId = 1;

    public MissionIllegalLoad()
    {

    }
}
