/*
 * A lazily created singleton whose notification methods are all empty, so calling any of them has
 * no effect. Each call to GetInstance returns the same object, which it creates on first use.
 */
using UnityEngine;

public class NotificationManager
{
    private static NotificationManager mInstance = null;

    public NotificationManager()
    {
    }

    public static NotificationManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new NotificationManager();
        }
        return mInstance;
    }

    private void ClearAllScheduledNotification()
    {
    }

    public void ClearScheduledNotificationForMission()
    {
    }

    public void SendNotificationForMission()
    {
    }

    public void SendLocalNotificationForEquip()
    {
    }

    public void SendLocalNotificationForBoss()
    {
    }
}
