/*
 * Reads one announcement from the payload and passes it to DailyBonusManager.
 */
using UnityEngine;

public class SendAnnouncementResponse : Response {
    protected SwAnnouncement swAnnouncement;

    public SendAnnouncementResponse() {
    }

    public override void ReadData(byte[] data) {
        BytesBuffer buffer = new BytesBuffer(data);
        swAnnouncement = new SwAnnouncement();
        swAnnouncement.ReadData(buffer);
    }

    public override void ProcessLogic() {
        DailyBonusManager.GetInstance().SetSwAnnouncement(swAnnouncement);
    }
}
