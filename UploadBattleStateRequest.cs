/*
 * Battle-state packet; the constructor keeps the given UserState, and GetBody returns a new buffer
 * created with a capacity of 48.
 */
using UnityEngine;

//Upload when the battle ends
public class UploadBattleStateRequest : Request
{
    protected UserState userState;
    public UploadBattleStateRequest(UserState userState)
        : base()
    {
        requestID = (short)OnlinePacketID.C_PLAYER_BATTLE_STATE;
        this.userState = userState;
    }

    public override BytesBuffer GetBody()
    {
        byte bodyLength = 48;

        BytesBuffer buffer = new BytesBuffer( bodyLength );
        return buffer;	
    }
}
