/*
 * Uploads the player's save. GetBody serialises the app's current UserState through a
 * RecordFactory recordset, then appends the registration flag as the final field.
 */
using UnityEngine;

public class UploadDataRequest : Request
{
	protected UserState	userState;
	protected bool isRegist;
	public UploadDataRequest( UserState userState, bool isRegist) : base()
	{
		requestID = ( short ) OnlinePacketID.C_PLAYER_UPLOAD_DATA;
		
		this.userState = userState;
		
		this.isRegist = isRegist;
            
	}
	
	public override BytesBuffer GetBody()
	{
		UserState userState = GameApp.GetInstance().GetUserState();
        IRecordset recordset = RecordFactory.CreateRecord("120", userState);
        BytesBuffer buffer = recordset.SaveBytesBuffer();
		buffer.AddBool(isRegist);
		return buffer;
	}

}
