/*
 * Syncs boss-mode standings for remote players. ReadData reads a player count byte, then three
 * ints per player, collected into three parallel lists that share an index. ProcessLogic walks
 * those lists and writes score and damage into the VS statistics of each matching remote player.
 */
using System.Collections.Generic;
using UnityEngine;

public class MutantInfoDetailResponse : Response
{
    protected byte playerCount;
    protected List<int> channelIds;
    protected List<int> totleDamage;
    protected List<int> totleScoe;

    public MutantInfoDetailResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        this.playerCount = bytesBuffer.ReadByte();
        this.channelIds = new List<int>();
        this.totleDamage = new List<int>();
        this.totleScoe = new List<int>();
        Debug.Log((object)("playerCount is " + (object)this.playerCount));
        // Values are interleaved per player (channel id, damage, score), so each entry must read
        // all three before the next entry starts.
        for (int index = 0; index < (int)this.playerCount; ++index)
        {
            this.channelIds.Add(bytesBuffer.ReadInt());
            this.totleDamage.Add(bytesBuffer.ReadInt());
            this.totleScoe.Add(bytesBuffer.ReadInt());
        }
    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null)
        {
            Debug.Log((object)"gameworld is null");
        }
        else
        {
            for (int index = 0; index < (int)this.playerCount; ++index)
            {
                RemotePlayer playerByUserId = (RemotePlayer)gameWorld.GetRemotePlayerByUserID(this.channelIds[index]);
                // An entry with no matching remote player is logged and skipped, and the remaining
                // entries still apply.
                if (playerByUserId != null)
                {
                    playerByUserId.VSStatistics.SetScore(this.totleScoe[index]);
                    playerByUserId.VSStatistics.SetTotleDamageToPlayerBoss(this.totleDamage[index]);
                }
                else
                    Debug.Log((object)"remote player is null");
            }
        }
    }
}
