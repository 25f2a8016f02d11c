/*
 * Reads integers from the message body and does nothing when processed, for both normal and robot
 * clients.
 */
using UnityEngine;

class TestRespones : Response {
    public int test1;
    public int test2;
    public int test3;
    public int test4;
    public int test5;

    public TestRespones() {

    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        for(int i = 0; i < 5; ++i) {
            int value = buffer.ReadInt();
            if (i == 0) test1 = value;
            else if (i == 1) test2 = value;
            else if (i == 2) test3 = value;
            else if (i == 3) test4 = value;
            else test5 = value;
        }
    }

    public override void ProcessLogic() {
    }

    public override void ProcessRobotLogic(UIRobot robot) {
    }

}
