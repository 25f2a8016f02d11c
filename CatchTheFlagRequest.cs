/*
 * Builds request ID 135, whose body buffer is created empty with nothing written.
 */
using UnityEngine;

public class CatchTheFlagRequest : Request {

    public CatchTheFlagRequest() {
        requestID = 135;
    }

    public override BytesBuffer GetBody() {
        BytesBuffer buffer = new BytesBuffer(0);
        return buffer;
    }
	
}
