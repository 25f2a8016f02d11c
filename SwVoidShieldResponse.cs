/*
 * Updates shield health for one player. ReadData takes a max-HP flag, an HP value and a channel
 * ID, and ProcessLogic applies that HP to every current shield whose owner has the matching
 * channel ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwVoidShieldResponse : Response
{
    private byte isSettingMaxHP; // 0 for no, 1 for yes
    private int HP;
    private int channelID;

    public SwVoidShieldResponse() : base () {
    }

    public override void ReadData(byte[] data) {
		BytesBuffer buffer = new BytesBuffer(data);
        this.isSettingMaxHP = buffer.ReadByte();
        this.HP = buffer.ReadInt ();
        this.channelID = buffer.ReadInt();
    }

    public override void ProcessLogic() {
        if (GameApp.GetInstance().GetGameWorld() != null) {
            List<ShieldScript> allShields = GameApp.GetInstance().GetGameWorld().GetCurrentShields();
            foreach (ShieldScript shield in allShields) {
                if (shield != null && shield.ownedPlayer != null && shield.ownedPlayer.GetChannelID() == channelID) {
                    // Only a flag of exactly 1 sets max HP; any other byte is handled as a plain
                    // HP update.
                    if (isSettingMaxHP == 1) {
                        shield.SetShieldHP(this.HP, true);
                    } else {
                        shield.SetShieldHP(this.HP, false);
                    }
                }
            }
        }
    }
}
