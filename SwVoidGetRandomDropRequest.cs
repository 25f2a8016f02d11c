/// <summary>
/// Sends request 164 with a void id, difficulty, stage and sub-stage. This asks the server for a
/// random drop for that stage.
/// </summary>
public class SwVoidGetRandomDropRequest : Request {
    int mSwVoidId;
    EDifficultMode mMode;
    byte mStageId;
    byte mSubStageId;

    public SwVoidGetRandomDropRequest(int swVoidId, EDifficultMode mode, byte stageId, byte subStageId) {
        requestID = 164;
        mSwVoidId = swVoidId;
        mMode = mode;
        mStageId = stageId;
        mSubStageId = subStageId;
    }

    public override BytesBuffer GetBody() {
        BytesBuffer buffer = new BytesBuffer();
        buffer.AddInt(mSwVoidId);
        // The difficulty enum goes on the wire as one byte, so its values must fit in 0 to 255.
        buffer.AddByte((byte)mMode);
        buffer.AddByte(mStageId);
        buffer.AddByte(mSubStageId);

        return buffer;
    }
}
