using System;
using UnityEngine;
using Unity.Notifications.Android;

/// <summary>
/// With the player's consent, tells the device to notify when energy is full again.
/// </summary>
public class LocalNotification : MonoBehaviour
{
    public static LocalNotification instance = null;

    void Awake()
    {
        instance = this;
    }

    public void RegisterForNotif()
    {
        PlayerPrefs.SetInt("notificationAllowed", 1);
    }

    /// <summary>
    /// EnergyTimer restarts at each refilled point, so energy is full one period per missing point
    /// after the time it keeps.
    /// </summary>
    public void SetNotification()
    {
        AndroidNotificationCenter.CancelAllScheduledNotifications();

        int missing = GameManager.instance.countOfEnergy - Progress.Energy;
        if (PlayerPrefs.GetInt("notificationAllowed") != 1 || missing <= 0)
        {
            return;
        }

        DateTime start = Progress.Time != string.Empty ? Convert.ToDateTime(Progress.Time) : DateTime.Now;
        DateTime fireTime = start.AddMinutes(missing * GameManager.instance.timeToRestoreEnergy);
        AndroidNotificationCenter.SendNotification(new AndroidNotification("Energy is full", "Junior is ready to play again!", fireTime), "energy");
    }
}
