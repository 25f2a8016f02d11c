/*
 * Carries no payload. Processing it only sets GameWorld.sCanSpawnEnemy to true.
 */
using UnityEngine;

public class CanSpawnEnemyResponse : Response {
    public CanSpawnEnemyResponse() {
    }

    public override void ReadData(byte[] data) {
    }

    public override void ProcessLogic() {
        GameWorld.sCanSpawnEnemy = true;
        Debug.Log(",......CanSpawnEnemyResponse");
    }
}
