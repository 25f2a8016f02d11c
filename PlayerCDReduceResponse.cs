/*
 * Shortens the local player's skill cooldowns through the HUD skill manager. The amount is a byte
 * sent by the server, so it ranges from 0 to 255.
 */
using UnityEngine;

class PlayerCDReduceResponse : Response
{

    private byte reduceTime; //减少时间

    public override void ReadData(byte[] data)
    {

        BytesBuffer buffer = new BytesBuffer(data);
        reduceTime = buffer.ReadByte();
    }

    public override void ProcessLogic()
    {
        if (GameApp.GetInstance().GetGameWorld() == null)
        {
            return;
        }
        Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        // Nothing happens unless the local player is in its playing state and a HUD exists.
        if (player != null && player.InPlayingState() && HUDBase.instance != null)
        {
            HUDBase.instance.m_SkillHUDManager.ReduceCoolDown(reduceTime);
        }
    }

}
