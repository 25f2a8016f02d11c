/*
 * Builds a filtered quick-join packet carrying mode, rank range, map, win rules, team balance, bot
 * count, ping, difficulty and social identity. The constructor copies the arguments, fills in a
 * random win rule when none was chosen, and reads the local social account. GetBody then writes
 * every field in one fixed order.
 */
using UnityEngine;

public class QuickJoinAdvancedRequest : Request
{
    private byte mOnlineMode;
    private byte mPlayerRankID;
    private byte mLowerRankID;
    private byte mUpperRankID;
    private byte mGameMode;
    private byte mMapID;
    private byte mWinCondition;
    private short mWinValue;
    private bool mIsAutoBalance;
    private byte mPlayerNumber;   //0:bot's number adaptive 1:no bot 2:1 bot.....5:4bots
    private short mPing;

    public FriendType mSocialType;
    public long mSocialId;

    //for random win codition and win value
    private byte mRandomWinCondition;
    private short mRandomWinValue;

    private byte mDiffMode;

    public QuickJoinAdvancedRequest(byte onlineMode, byte playerRankID, byte lowerRankID, byte upperRankID, byte gameMode, byte mapID, byte winCondition, short winValue, bool autoBalance, byte playerNumber, short ping, EDifficultMode diffMode)
    {
        requestID = (short)OnlinePacketID.C_QUICK_JOIN_ADVANCED;

        mOnlineMode = onlineMode;
        mPlayerRankID = playerRankID;
        mLowerRankID = lowerRankID;
        mUpperRankID = upperRankID;
        mGameMode = gameMode;
        mMapID = mapID;
        mWinCondition = winCondition;
        mWinValue = winValue;
        mIsAutoBalance = autoBalance;
        mPlayerNumber = playerNumber;
        mPing = ping;
        // Zeroed before DealWithRandom, so the random fields stay 0 whenever a concrete win rule
        // was picked.
        mRandomWinCondition = 0;
        mRandomWinValue = 0;
        DealWithRandom();

        // With no local social player, the type keeps the enum's default value and the id stays 0.
        if (SocialManager.GetInstance().LocalSocialPlayer != null)
        {
            mSocialType = SocialManager.GetInstance().LocalSocialPlayer.friendType;
            if (mSocialType != FriendType.Twitter && mSocialType != FriendType.Normal)
            {
                long.TryParse(SocialManager.GetInstance().LocalSocialPlayer.GetSocialID(), out mSocialId);
            }
            else
                mSocialId = 0;
        }

        mDiffMode = (byte)diffMode;
    }

    //Body( byte ) 															- online mode
    //Body( byte ) 															- player rank id
    //Body( byte ) 															- lower rank id
    //Body( byte ) 															- upper rank id
    //Body( byte ) 															- game mode
    //Body( byte ) 															- map id
    //Body( byte ) 															- win condition
    //Body( byte ) 															- win value
    //Body( bool ) 															- is auto balance team
    public override BytesBuffer GetBody()
    {
        // Eighteen counts the fixed fields, with the bool taken as one byte, plus the social type
        // byte. A non-Normal type appends an eight-byte id.
        int bodyLength = 18;
        if (mSocialType != FriendType.Normal)
        {
            bodyLength += 8;
        }
        BytesBuffer buffer = new BytesBuffer(bodyLength);
        buffer.AddByte(mOnlineMode);
        buffer.AddByte(mPlayerRankID);
        buffer.AddByte(mLowerRankID);
        buffer.AddByte(mUpperRankID);
        buffer.AddByte(mGameMode);
        buffer.AddByte(mMapID);
        buffer.AddByte(mWinCondition);
        buffer.AddShort(mWinValue);
        buffer.AddBool(mIsAutoBalance);
        buffer.AddByte(mPlayerNumber);
        buffer.AddShort(mPing);
           
        buffer.AddByte(mRandomWinCondition);
        buffer.AddShort(mRandomWinValue);
        buffer.AddByte(mDiffMode);
        buffer.AddByte((byte)mSocialType);
        if (mSocialType != FriendType.Normal)
        {
            buffer.AddLong(mSocialId);
        }
        return buffer;
    }

    private void DealWithRandom()
    {
        // Entry 0 of the condition table, or a win value of 0, means no choice was made, so a
        // random rule is sent instead.
        if (mWinCondition == UIConstant.SEARCH_ROOM_WIN_CONDITION[0] || mWinValue == 0)
        {
            // Integer Random.Range excludes its upper bound, so this picks condition entry 1 or 2,
            // and rnd below is 1, 2 or 3.
            mRandomWinCondition = UIConstant.SEARCH_ROOM_WIN_CONDITION[UnityEngine.Random.Range(1, 3)];
            mWinValue = 0;
            int rnd = UnityEngine.Random.Range(1, 4);
            // Example: condition entry 1 with rnd 2 sends SEARCH_ROOM_WIN_VALUE_FOR_SCORE[2] as
            // the random value, while mWinValue goes out as 0.
            if (mRandomWinCondition == UIConstant.SEARCH_ROOM_WIN_CONDITION[1])
            {
                mRandomWinValue = UIConstant.SEARCH_ROOM_WIN_VALUE_FOR_SCORE[rnd];
            }
            else if (mRandomWinCondition == UIConstant.SEARCH_ROOM_WIN_CONDITION[2])
            {
                mRandomWinValue = UIConstant.SEARCH_ROOM_WIN_VALUE_FOR_TIMER[rnd];
            }

        }
    }
}
