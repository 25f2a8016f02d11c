/// <summary>
/// Reads a player ID, a new maximum HP and a flag, then updates that player's maximum HP; with the
/// flag set HP is refilled to the new maximum, otherwise the current health fraction is kept.
/// </summary>
public class SetPlayerMaxHpResponse : Response {

    protected int m_PlayerID;
    protected int m_maxHp;
    protected bool modifyHp;

    public SetPlayerMaxHpResponse()
        : base() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer dis = new BytesBuffer(data);
        this.m_PlayerID = dis.ReadInt();
        this.m_maxHp = dis.ReadInt();
        this.modifyHp = dis.ReadBool();
    }

    public override void ProcessLogic() {
        GameWorld world = GameApp.GetInstance().GetGameWorld();
        if (world == null) {
            return;
        }
        Player player = world.GetPlayerByUserID(this.m_PlayerID);
        if (player != null) {
            if (modifyHp) {
                player.MaxHp = m_maxHp;
                player.Hp = m_maxHp;
            }
            else {
                // The 1.0f forces float division: HP 50 of 100 gives f = 0.5, so a new maximum of
                // 150 yields HP 75.
                float f = player.Hp / (player.MaxHp * 1.0f);
                player.MaxHp = m_maxHp;
                player.Hp = (int)(m_maxHp * f);
            }
        }
    }
}
