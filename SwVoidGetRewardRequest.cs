/// <summary>
/// Sends request 165 with the void id, difficulty, stage, sub-stage, kill total and win flag.
/// Unlike request 65, it has no boss or co-op data.
/// </summary>
public class SwVoidGetRewardRequest : Request {
    int mSwVoidId;
    EDifficultMode mMode;
    byte mStageId;
    byte mSubStageId;
    int mTotalKill;
    bool mIsWin;

    public SwVoidGetRewardRequest(int swVoidId, EDifficultMode mode, int totalKill, byte stageId, byte subStageId, bool isWin) {
        requestID = 165;
        mSwVoidId = swVoidId;
        mMode = mode;
        mStageId = stageId;
        mSubStageId = subStageId;
        mTotalKill = totalKill;
        mIsWin = isWin;
    }
    public override BytesBuffer GetBody() {
        // The size of 12 matches the writes below, with the win flag counted as one byte.
        BytesBuffer body = new BytesBuffer(4 + 1 + 1 + 1 + 4 + 1);
        body.AddInt(mSwVoidId);
        body.AddByte((byte)mMode);
        body.AddByte(mStageId);
        body.AddByte(mSubStageId);
        body.AddInt(mTotalKill);
        body.AddBool(mIsWin);

        return body;
    }
}
