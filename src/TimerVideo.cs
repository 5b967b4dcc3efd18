/*
 * Singleton countdown for a video cooldown. SetTimer saves the start time as a string in
 * Progress.Time2. Each frame the remaining time is the start plus GameManager.timeAdsVideo minutes
 * minus now; it is shown as HH:MM:SS and stops the timer at zero. Awake reads the saved start
 * back, so a countdown started before the app closed continues if time is left.
 */
using System;
using UnityEngine;

public class TimerVideo : MonoBehaviour
{
    public static TimerVideo instance = null;

    private DateTime finishTime;
    private TimeSpan currentTimer;
    private DateTime startFromTime;

    public string timer;
    [HideInInspector]
    public bool isEnable;

    public void SetTimer()
    {
        isEnable = true;
        startFromTime = DateTime.Now;
        Progress.Time2 = startFromTime.ToString();
    }

    public void StopTimer()
    {
        isEnable = false;
        currentTimer = TimeSpan.Zero;
        Progress.Time2 = string.Empty;
    }
    
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        if (Progress.Time2 != string.Empty)
        {
            // Convert.ToDateTime parses the string written by DateTime.ToString, and both use the
            // current culture's format.
            startFromTime = Convert.ToDateTime(Progress.Time2);
            if(startFromTime.AddMinutes(GameManager.instance.timeAdsVideo).Subtract(DateTime.Now).TotalSeconds > 0)
            {
                isEnable = true;
            }
        }
    }
    
    void MakeTick()
    {
        currentTimer = startFromTime.AddMinutes(GameManager.instance.timeAdsVideo).Subtract(DateTime.Now);
    }

    public string CurrentTimer
    {
        get
        {
            return String.Format("{0:D2}:{1:D2}:{2:D2}", currentTimer.Hours, currentTimer.Minutes, currentTimer.Seconds);
        }
    }

    void Update()
    {
        // timer is copied before MakeTick runs, so the text shows the remainder from the previous
        // frame.
        timer = CurrentTimer;
        MakeTick();

        if (currentTimer.TotalSeconds <= 0)
        {
            StopTimer();
        }
    }
}
