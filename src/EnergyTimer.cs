/*
 * Regenerates energy over real time. startFromTime marks when the current point began to recover
 * and is kept in Progress.Time as text. Update adds a point each time timeToRestoreEnergy minutes
 * have passed since that mark, and ManualUpdate catches up on points earned while the app was
 * closed or paused.
 */
using UnityEngine;
using System;

public class EnergyTimer : MonoBehaviour
{
	public static EnergyTimer instance = null;
	
	
  	private TimeSpan totalTimer;
	
	private TimeSpan currentTimer;
    
	private DateTime startFromTime;
    
	public string timer;

	[HideInInspector]
	public bool visible ;
	
    public void StartTimer()
    {
		visible = true;
		
        this.startFromTime = DateTime.Now;
		
		Progress.Time = this.startFromTime.ToString();
    }
	
	public void StopTimer()
	{
		visible = false;
		
		Progress.Time = string.Empty;
	}
	
	void Awake()
    {

        // Only the first instance is kept, and later copies destroy their game object.
        if (instance == null)
        {
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
        if (Progress.Time != string.Empty)
        {
			startFromTime = Convert.ToDateTime(Progress.Time);
		}
		
		ManualUpdate();
	}
	
	
	void OnApplicationPause(bool isPause)
	{
		if (!isPause)
		{
			ManualUpdate();
		}
	}
	
	void ManualUpdate()
	{
		int countOfDeltaEnergy = GameManager.instance.countOfEnergy - Progress.Energy;
		
		if (countOfDeltaEnergy > 0)
		{
			// Each i stands for a point due i restore periods after startFromTime. For example,
			// with 3 missing points, 5 minutes each and 12 minutes gone, the 5 and 10 minute marks
			// have passed, so energy rises by 2.
			for (int i = countOfDeltaEnergy; i >= 1; i--)
			{
				if (startFromTime.AddMinutes(i * GameManager.instance.timeToRestoreEnergy).Subtract(DateTime.Now).TotalSeconds <= 0f)
				{
					Progress.Energy++;
				}
			}
			// The start mark moves forward by the restored count times the period, 10 minutes in
			// that example, so progress toward the next point is kept.
			startFromTime = startFromTime.AddMinutes((Progress.Energy - GameManager.instance.countOfEnergy + countOfDeltaEnergy) * GameManager.instance.timeToRestoreEnergy);
			Progress.Time = startFromTime.ToString();
		}
	}

    void Update()
    {
		timer = CurrentTimer;
        if (Progress.Energy < GameManager.instance.countOfEnergy)
        {
			visible = true;
			currentTimer = startFromTime.AddMinutes(GameManager.instance.timeToRestoreEnergy).Subtract(DateTime.Now);
			if (currentTimer.TotalSeconds <= 0)
			{
				AddOneEnergy();
			}
		}
		else
		{
			visible = false;
			currentTimer = TimeSpan.Zero;
		}
	}
	
	public double TotalSeconds()
	{
		return currentTimer.TotalSeconds;
	}
	
	public string CurrentTimer
	{
		get 
		{
			return currentTimer.Minutes.ToString("D2") + ":" + currentTimer.Seconds.ToString("D2");
		}
	}
	
	void AddOneEnergy()
	{
		Progress.Energy++;
		if (Progress.Energy != GameManager.instance.countOfEnergy)
		{
			StopTimer();
			StartTimer();
		}
		else
		{
			StopTimer();
		}
	}
}
