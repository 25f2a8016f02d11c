/*
 * Uploads the player's loadouts. The constructor builds a new OnlineCustomizeData from each entry
 * of the online player, and GetBody writes the count byte followed by each entry through
 * OnlineCustomizeRec100.
 */
using UnityEngine;

public class UploadLoadoutRequest : Request
{
    private byte mCustomizeSize;
    private OnlineCustomizeData[] mCustomizeDataArray;

    public UploadLoadoutRequest()
		: base()
    {
        requestID = (short)OnlinePacketID.C_UPLOAD_LOADOUT;

        OnlinePlayer player = GameApp.GetInstance().GetUserState().GetOnlinePlayer();
		
		// Size is narrowed to a byte, matching the single count byte sent. The loop index stays
		// below it, so every id passed is within the array.
		mCustomizeSize = ( byte )player.GetOnlineCustomizeSize();
		mCustomizeDataArray = new OnlineCustomizeData[ mCustomizeSize ];
		for ( byte i = 0; i < mCustomizeSize; i++ )
		{
            OnlineCustomizeData data = player.GetOnlineCustomizeById(i);
            mCustomizeDataArray[i] = new OnlineCustomizeData(data);  //for avoid modify the UserState before response coming
        }
    }

    public override BytesBuffer GetBody()
    {
        BytesBuffer buffer = new BytesBuffer( 512 );    //the max size may over 256
		buffer.AddByte( mCustomizeSize );
		for ( int i = 0; i < mCustomizeSize; i++ )
		{
			OnlineCustomizeRec100 rec = new OnlineCustomizeRec100( mCustomizeDataArray[i] );
			rec.WriteData( buffer );
		}

        return buffer;
    }
}
