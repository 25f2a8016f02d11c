/// <summary>
/// Uploads a versus player's match statistics as request 130: nine shorts in a fixed order, 18
/// bytes in all.
/// </summary>
public class VSUploadStatisticsRequest : Request {
    protected short kills;
    protected short death;
    protected short assist;
    protected short goodAssist;
    protected short capture;
    protected short assassinate;
    protected short controlPoint;
    protected short controlPointAssist;
    protected short stopHim;

    /// <summary>
    /// The parameter order differs from the wire order, so callers must pass values by position
    /// exactly as listed here.
    /// </summary>
    public VSUploadStatisticsRequest(short k, short d, short a, short g, short cap, short assa, short ctrl, short ctrlAssist, short stop) {
        requestID = 130;
        kills = k;
        death = d;
        assist = a;
        capture = cap;
        goodAssist = g;
        assassinate = assa;
        controlPoint = ctrl;
        controlPointAssist = ctrlAssist;
        stopHim = stop;
    }

    public override BytesBuffer GetBody() {
        BytesBuffer buffer = new BytesBuffer(2 + 2 + 2 + 2 + 2 + 2 + 2 + 2 + 2);
        buffer.AddShort(kills);
        buffer.AddShort(death);
        buffer.AddShort(assist);
        // Capture is written before goodAssist, unlike the field order, and the reader must expect
        // this order.
        buffer.AddShort(capture);
        buffer.AddShort(goodAssist);
        buffer.AddShort(assassinate);
        buffer.AddShort(controlPoint);
        buffer.AddShort(controlPointAssist);
        buffer.AddShort(stopHim);
        return buffer;
    }
}
