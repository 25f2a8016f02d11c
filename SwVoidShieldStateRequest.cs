/*
 * Reports damage to a void shield as request 172. One constructor covers damage that does not come
 * from a player. The other takes a DamageProperty and, when the damaged channel is the local
 * player's, also records the attacking player's channel id. GetBody writes a leading flag byte and
 * then a layout that depends on which case applies.
 */
using UnityEngine;

public class SwVoidShieldStateRequest : Request {
    bool isPlayerAttack;

    int damage;
    int channelID;
    byte attackerType;
    byte damageFactor;
    byte weaponId;

    bool mSendAttacker;
    int AttackerId;

    /// <summary>
    /// This is the non-player case. The attacker type, factor and weapon are zeroed but still
    /// written.
    /// </summary>
    public SwVoidShieldStateRequest(int damage, int channelID) {
        requestID = 172;
        isPlayerAttack = false;

        this.damage = damage;
        this.channelID = channelID;
        attackerType = 0;
        damageFactor = 0;
        weaponId = 0;
    }

    public SwVoidShieldStateRequest(DamageProperty dp, int channelID) {
        requestID = 172;
        isPlayerAttack = true;

        damage = dp.damage;
        this.channelID = channelID;
        attackerType = (byte)dp.mAttackerType;
        damageFactor = dp.damageFactor;
        weaponId = (byte)dp.weaponid;

        // The attacker id is added only when the damaged channel matches the local player's
        // channel id.
        var localPlayer = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        if (channelID == localPlayer.GetChannelID()) {
            mSendAttacker = true;
            // On this path dp.attackerGameUnit must be a Player, or the cast gives null and
            // reading its channel id throws.
            Player player = dp.attackerGameUnit as Player;
            AttackerId = player.GetChannelID();
        }
    }

    public override BytesBuffer GetBody() {
        BytesBuffer body;
        if (!isPlayerAttack) {
            // The body is 12 bytes for non-player damage, 13 for player damage without an
            // attacker, and 17 with the attacker id.
            body = new BytesBuffer(1 + 4 + 4 + 1 + 1 + 1);
        } else {
            if (!mSendAttacker) {
                body = new BytesBuffer(1 + 4 + 4 + 1 + 1 + 1 + 1);
            } else {
                body = new BytesBuffer(1 + 4 + 4 + 1 + 1 + 1 + 1 + 4);
            }
        }

        // The flag comes first so the reader knows whether the trailing attacker fields are
        // present.
        body.AddByte(isPlayerAttack ? (byte)1 : (byte)0);

        body.AddInt(damage);
        body.AddInt(channelID);
        body.AddByte(attackerType);
        body.AddByte(damageFactor);
        body.AddByte(weaponId);

        if (isPlayerAttack) {
            body.AddByte(mSendAttacker ? (byte)1 : (byte)0);
            if (mSendAttacker) {
                body.AddInt(AttackerId);
            }
        }

        return body;
    }
}
