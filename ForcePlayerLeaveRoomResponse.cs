/// <summary>
/// Handles a forced room exit. Only when the received id is 0 does it store the mutant-mode flag
/// and, if a HUD exists, call its online ForceExit.
/// </summary>
public class ForcePlayerLeaveRoomResponse : Response {
	protected byte	forceLeaveId;
	protected bool	isMutantEnable;
	
	public ForcePlayerLeaveRoomResponse() {}
	
	public override void ReadData(byte[] data) {
		BytesBuffer buffer	= new BytesBuffer(data);
        forceLeaveId		= buffer.ReadByte();
        isMutantEnable		= buffer.ReadBool();
	}
	
	public override void ProcessLogic() {
        if (forceLeaveId==0) {
			Lobby.GetInstance().EnableMutantMode = isMutantEnable;
			if (HUDBase.instance != null) {
				((HUDOnline)HUDBase.instance).ForceExit();
			}
    	}
	}
}
