/*
 * Builds the join-room packet from room id, rank and ping, and tags it with the local social
 * account when one exists; otherwise the type stays Normal.
 */
using UnityEngine;

public class JoinRoomRequest : Request
{
	public short roomID;
	public byte rankID;
	public short ping;
    public FriendType mSocialType = FriendType.Normal;
    public long mSocialId;
    public JoinRoomRequest( short id, byte rankID, short ping ) : base()
	{
		requestID = ( short ) OnlinePacketID.C_JOIN_ROOM;
		
		roomID = id;
		this.rankID = rankID;
		this.ping = ping;
		
        if (SocialManager.GetInstance().LocalSocialPlayer != null)
        {
            mSocialType = SocialManager.GetInstance().LocalSocialPlayer.friendType;
            // A numeric id is parsed only for social types other than Twitter and Normal; TryParse
            // leaves 0 if the id string is not a number.
            if (mSocialType != FriendType.Twitter && mSocialType != FriendType.Normal)
            {
                long.TryParse(SocialManager.GetInstance().LocalSocialPlayer.GetSocialID(), out mSocialId);
            }
            else
                mSocialId = 0;
        }
	}
	
	//Body( short ) 															- room id
	//Body( byte ) 															- the rank which the player selected in ParterPage
	//Body( short ) 															- ping value
	public override BytesBuffer GetBody()
	{
		// Six bytes cover room id, rank, ping and the social type byte. Any non-Normal type adds
		// an eight-byte id, giving 14.
		int bodyLength = 6;
        if (mSocialType != FriendType.Normal)
        {
            bodyLength += 8;
        }
		
		BytesBuffer buffer = new BytesBuffer( bodyLength );
		buffer.AddShort( roomID );
		buffer.AddByte( rankID );
		buffer.AddShort( ping );
		
        buffer.AddByte((byte)mSocialType);
        if (mSocialType != FriendType.Normal)
        {
            buffer.AddLong(mSocialId);
        }
        return buffer;
	}
}
