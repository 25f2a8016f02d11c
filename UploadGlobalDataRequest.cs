/*
 * Uploads only the global part of the save, written by a recordset built from the app's current
 * UserState at send time.
 */
using UnityEngine;

public class UploadGlobalDataRequest : Request
{
	protected UserState	userState;
	
	public UploadGlobalDataRequest( UserState userState ) : base()
	{
		requestID = ( short ) OnlinePacketID.C_PLAYER_UPLOAD_GLOBAL_DATA;
		
		this.userState = userState;
	}
	
	public override BytesBuffer GetBody()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
        IRecordset recordset = RecordFactory.CreateRecord("120", userState);
        BytesBuffer buffer = new BytesBuffer();
        recordset.SaveGlobalBuffer(buffer);
		return buffer;
	}
}
