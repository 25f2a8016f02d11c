/*
 * Two click handlers fetch the local player's object, the enemy table and the robot list from the
 * game world and pass them to the shared ShaderManager, one turning outlines on and the other off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShaderManagerTester : MonoBehaviour
{

    void OnClick()
    {
        GameObject player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetObject();
        Hashtable enemyList = GameApp.GetInstance().GetGameWorld().GetEnemies();
        List<Robot> robotList = GameApp.GetInstance().GetGameWorld().GetRobotList();
        ShaderManager.GetInstance().EnableOutline(player, enemyList, robotList);

    }
}

public class ShaderManagerTesterOff : MonoBehaviour
{

    /// <summary>
    /// This takes the same inputs as ShaderManagerTester but removes the outlines through
    /// CloseOutline.
    /// </summary>
    void OnClick()
    {
        GameObject player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer().GetObject();
        Hashtable enemyList = GameApp.GetInstance().GetGameWorld().GetEnemies();
        List<Robot> robotList = GameApp.GetInstance().GetGameWorld().GetRobotList();
        ShaderManager.GetInstance().CloseOutline(player, enemyList, robotList);

    }
}
