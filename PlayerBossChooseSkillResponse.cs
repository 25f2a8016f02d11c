/*
 * Hands the server's boss skill ids to the HUD. The packet is a count byte then one byte per
 * skill, stored in a fixed four-slot array.
 */
using System;

public class PlayerBossChooseSkillResponse : Response
{
    protected byte[] bossSkillIdsOnline = new byte[4];

    public PlayerBossChooseSkillResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bytesBuffer = new BytesBuffer(data);
        byte skillCount = bytesBuffer.ReadByte();
        // Ids beyond the fourth are left unread, and slots past the count keep their prior
        // content, which is zero in a new instance.
        for (int index = 0; index < (int)skillCount && index < this.bossSkillIdsOnline.Length; ++index)
            this.bossSkillIdsOnline[index] = bytesBuffer.ReadByte();
    }

    public override void ProcessLogic()
    {
        if (!((UnityEngine.Object)HUDBase.instance != (UnityEngine.Object)null))
            return;
        HUDBase.instance.ChangeBossControlHUD(this.bossSkillIdsOnline);
    }
}
