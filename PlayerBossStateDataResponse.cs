/*
 * Keeps the raw payload of a boss state message and, only in boss-versus-player mode, passes it to
 * the state object chosen by the state id byte. ProcessLogic reads the player id and state id from
 * the start of the buffer, and the chosen state's DoResponse reads the rest.
 */
using UnityEngine;

public class PlayerBossStateDataResponse : Response
{
    public BytesBuffer Data;

    public override void ReadData(byte[] data)
    {
        Data = new BytesBuffer(data);
    }

    public override void ProcessLogic()
    {
        if (GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
        {
            int playerId = Data.ReadInt();
            byte stateId = Data.ReadByte();
            var player = GameApp.GetInstance().GetGameWorld().GetPlayerByUserID(playerId);
            if (player != null)
            {
                PlayerBossState stata = PlayerBossState.States[stateId] as PlayerBossState;

                stata.DoResponse(player, Data);
                
            }
        }
        else
        {
            Debug.LogError("不应该在BOSS VS PLAYER模式之外使用。");
        }
    }
}
