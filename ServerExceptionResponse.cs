/*
 * Reports a server-side exception. It closes the connection, sends the failed command and
 * exception text to a web error handler tagged with the user's ID, then shows an exception message
 * box.
 */
using UnityEngine;
using System;

class ServerExceptionResponse : Response {
    private string command;
    private string exception;

    public ServerExceptionResponse() {

    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        // Both strings use the short-length string format, with the command first.
        command = buffer.ReadStringShortLength();
        exception = buffer.ReadStringShortLength();
    }

    public override void ProcessLogic() {
        GameApp.GetInstance().GetNetworkManager().CloseConnection();//先关闭socket 不然又要发协议
        string stackTrace = "Server Exception!!!\n\n" + command + "\n\n" + exception;
        SwHandlerExceptionRequest whereRequest = new SwHandlerExceptionRequest(GameApp.GetInstance().GetUserState().GetOnlineUserId(), stackTrace);
        GameApp.GetInstance().GetWWWManager().SendRequest(whereRequest);
        UIMsgBox.instance.ShowException(UIMsgBox.instance);
    }

}
