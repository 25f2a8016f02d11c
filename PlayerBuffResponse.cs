/*
 * Applies a skill that another player triggered to its target. The target is the local player when
 * the channel id matches it, and otherwise the remote player with that id.
 */
using UnityEngine;

class PlayerBuffResponse : Response
{

    private int mChannelId; //角色id
    private int mSkillId; //技能id

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        mChannelId = buffer.ReadInt();
        mSkillId = buffer.ReadInt();
    }

    public override void ProcessLogic()
    {
        GameWorld world = GameApp.GetInstance().GetGameWorld();
        if (world == null)
        {
            return;
        }
        // In VS modes the message is ignored unless the world is playing; in other modes it is
        // applied in any world state.
        if(world.State != GameState.Playing &&GameApp.GetInstance().GetGameMode().IsVSMode()){
             return;
        }

        Player localPlayer = world.GetLocalPlayer( );
        if( localPlayer != null && mChannelId == localPlayer.GetChannelID() )
        {
            localPlayer.TriggerSkillFromOtherPlayer(mSkillId);
        }
        else
        {
            // Any id other than the local player's is looked up among remote players, and unknown
            // ids are dropped.
            RemotePlayer remotePlayer = GameApp.GetInstance().GetGameWorld().GetRemotePlayerByUserID(mChannelId);
            if (remotePlayer != null)
            {
                remotePlayer.TriggerSkillFromOtherPlayer(mSkillId);
            }
        }
    }

}
