/*
 * Singleton cooldown for the free-coins video, measured in wall-clock time and saved so it
 * survives restarts. SetTimer stores the current time in Progress.Time0. Awake reloads that time
 * and resumes the countdown if the stored start plus GameManager.timeAdsCoins minutes is still
 * ahead. Update recomputes the remaining span each frame and calls StopTimer at zero, which clears
 * isEnable and the saved time.
 */
using UnityEngine;

public class TimerCoins : MonoBehaviour
{
    public static TimerCoins instance = null;


    
    private System.DateTime finishTime;
    private System.TimeSpan currentTimer;
    private System.DateTime startFromTime;

    public string timer;

    [HideInInspector]
    public bool isEnable;
    
    //show button
    public void SetTimer()
    {
        isEnable = true;

        startFromTime = System.DateTime.Now;
        Progress.Time0 = startFromTime.ToString();
    }
    //not show button
    public void StopTimer()
    {
        isEnable = false;
        currentTimer = System.TimeSpan.Zero;
        Progress.Time0 = string.Empty;
        
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A second instance destroys its object, but the rest of Awake still runs on it this
            // frame because Destroy takes effect later.
            Destroy(gameObject);
        }

        if(Progress.Time0 != string.Empty)
        {
            //check timer 
            startFromTime = System.Convert.ToDateTime(Progress.Time0);

            if(startFromTime.AddMinutes(GameManager.instance.timeAdsCoins).Subtract(System.DateTime.Now).TotalSeconds > 0)
            {
                isEnable = true;
            }
        }
    }

    private void MakeTick()
    {
        currentTimer = startFromTime.AddMinutes(GameManager.instance.timeAdsCoins).Subtract(System.DateTime.Now);
    }
    // Update is called once per frame
    void Update()
    {
        // timer takes the formatted value before MakeTick, so it shows the remaining time from the
        // previous frame.
        timer = CurrentTimer;
        MakeTick();

        if(currentTimer.TotalSeconds <= 0)
        {
            StopTimer();
        }
    }

    public string CurrentTimer
    {
        get
        {
            // Hour, minute and second parts, zero-padded: 1 h 5 min 9 s shows 01:05:09, and whole
            // days are dropped.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", currentTimer.Hours, currentTimer.Minutes, currentTimer.Seconds);
        }
    }

}
