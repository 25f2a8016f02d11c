/*
 * Sends the player from a waiting room back to the lobby when the server removes them. A single
 * type byte picks the message. Nothing happens unless the VS room UI exists and is on its
 * wait-partner page.
 */
using System;

public class LeaveRoomResponse : Response
{
    private byte mType;

    public LeaveRoomResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
        this.mType = new BytesBuffer(data).ReadByte();
    }

    public override void ProcessLogic()
    {
        // Type 0 shows the LOC_MESSEGE_27 text and type 1 the co-op boss kick text; any other
        // value does nothing.
        if ((int)this.mType == 0)
        {
            if (!((UnityEngine.Object)VSRoomUIScript.mInstance != (UnityEngine.Object)null) || VSRoomUIScript.mInstance.GetCurrentPage() != RoomPage.WaitParnterPage)
                return;
            UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_27"));
            VSRoomUIScript.mInstance.ReturnToLobby();
        }
        else
        {
            if ((int)this.mType != 1 || !((UnityEngine.Object)VSRoomUIScript.mInstance != (UnityEngine.Object)null) || VSRoomUIScript.mInstance.GetCurrentPage() != RoomPage.WaitParnterPage)
                return;
            UIMsgBox.instance.ShowConfirmMessage(LocalizationManager.GetInstance().GetString("LOC_COOP_BOSS_KICKED"));
            VSRoomUIScript.mInstance.ReturnToLobby();
        }
    }
}
