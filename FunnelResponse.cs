/// <summary>
/// Applies a CrimsonQueen funnel action received from the server. The buffer is kept whole and read
/// in ProcessLogic: a funnel id byte, an action byte, then data for the action, which is an int
/// damage for EOnhit or an index byte for ESpawnTrackingRPG. Nothing happens when no queen instance
/// exists, and unknown actions are ignored once the two bytes are read.
/// </summary>
public class FunnelResponse : Response {
    public BytesBuffer			mData		= null;

	public FunnelResponse() {}
	
	public override void ReadData(byte[] data) {
        mData					= new BytesBuffer(data);
	}
	
	public override void ProcessLogic() {
        byte id					= mData.ReadByte();
        EFunnelActionType action= (EFunnelActionType)(mData.ReadByte());
        
        CrimsonQueen queen		= CrimsonQueen.Instance;
        if (queen == null) {
        	return;
        }
        
        if (action == EFunnelActionType.ESpawn) {
            queen.SpawnAssistFunnel();
        }
        else if (action == EFunnelActionType.ERespawn) {
            Funnel funnel		= queen.GetFunnel(id);
            funnel.Respawn();
        }
        else if (action == EFunnelActionType.EFire) {
            queen.FunnelAttack();
        }
        else if (action == EFunnelActionType.EOnhit) {
            int damage			= mData.ReadInt();
            Funnel funnel		= queen.GetFunnel(id);
            funnel.OnHitResponse(damage);
        }
        else if (action == EFunnelActionType.ESpawnTrackingRPG) {
        	byte index			= mData.ReadByte();
        	queen.SpawnRPG(index);
		}
	}
}
