/*
 * Builds the body of the void-battle reward request sent after a match (request id 65). The
 * constructor snapshots the stage and result data, the two boss types from the user state and, in
 * co-op mode only, the channel ids of the non-null remote players. GetBody then writes the fixed
 * fields and an id list whose length is the stored count.
 */
using System.Collections.Generic;

using UnityEngine;

public class SwVoidGetRewardAfterGameRequest : Request {
    int mSwVoidId;
    EDifficultMode mMode;
    byte mStageId;
    byte mSubStageId;
    int mTotalKill;
    bool mIsWin;
    byte mBoss1Type;
    byte mBoss2Type;

    /// <summary>
    /// Remains 0 outside co-op mode, so GetBody never indexes remotePlayerIds, which is only
    /// created in co-op.
    /// </summary>
    byte remotePlayerCount;
    List<int> remotePlayerIds;

    public SwVoidGetRewardAfterGameRequest(int swVoidId, EDifficultMode mode, int totalKill, byte stageId, byte subStageId, bool isWin) {
        requestID = 65;
        mSwVoidId = swVoidId;
        mMode = mode;
        mStageId = stageId;
        mSubStageId = subStageId;
        mTotalKill = totalKill;
        mIsWin = isWin;
        // Boss types are read here at construction, so later changes to the user state do not
        // reach this request.
        mBoss1Type = GameApp.GetInstance().GetUserState().GetBoss1ByteType();
        mBoss2Type = GameApp.GetInstance().GetUserState().GetBoss2ByteType();

        remotePlayerCount = 0;
        if (GameApp.GetInstance().GetGameMode().IsCoopMode()) {
            remotePlayerIds = new List<int>();
            var gameWorld = GameApp.GetInstance().GetGameWorld();
            if (gameWorld != null) {
                foreach (var remotePlayer in gameWorld.GetRemotePlayers()) {
                    if (remotePlayer != null) {
                        ++remotePlayerCount;
                        remotePlayerIds.Add(remotePlayer.GetChannelID());
                    }
                }
            }
        }
    }

    public override BytesBuffer GetBody() {
        // The 15 fixed bytes are 4+1+1+1+4+1+1+1+1, plus 4 per remote id. For example, two co-op
        // partners give 23 bytes.
        BytesBuffer _buffer = new BytesBuffer(15 + 4 * remotePlayerCount);
        _buffer.AddInt(mSwVoidId);
        _buffer.AddByte((byte)mMode);
        _buffer.AddByte(mStageId);
        _buffer.AddByte(mSubStageId);
        _buffer.AddInt(mTotalKill);
        _buffer.AddBool(mIsWin);
        _buffer.AddByte(mBoss1Type);
        _buffer.AddByte(mBoss2Type);
        _buffer.AddByte(remotePlayerCount);
        // The count byte is written just above, so the reader knows how many ints follow.
        for (int i = 0; i < remotePlayerCount; ++i) {
            _buffer.AddInt(remotePlayerIds[i]);
        }

        return _buffer;
    }
}
