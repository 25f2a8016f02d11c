/*
 * Disturbs the radar display for story effect when started, if a radar instance exists.
 */
using UnityEngine;

public class MissionActionRadar : MissionAction
{
    public MissionActionRadar()
    {
    }

    public override void LoadConfig()
    {

    }

    public override void StartAction()
    {
        if (null != UIRadar.mInstance)
            UIRadar.mInstance.DisturbRadarByStory();
    }
}
