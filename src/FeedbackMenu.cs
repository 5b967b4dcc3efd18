/*
 * Rate-the-game dialog. ShowAuto opens it once a timer runs out and then rearms it with a longer
 * wait each time. The buttons log analytics, resume play, and either open the store page or mark
 * the game as rated. OnApplicationPause decides whether leaving for the store counts as rating by
 * measuring how long the app was away.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class FeedbackMenu : Menu 
{
	public Animator ani;
	
	public Text question;
	
	public double minutesBeforeAutoShow;
	
	private DateTime startTime;
	
	private bool timerWorks;
	
	private int countOfShows = 1;
	
	private bool goToRateIt;
	
	public override void Show()
	{
		ani.SetInteger("state", 0);
		base.Show();
		ManualUpdate();
		
		if (Universe.instance != null) 
		{
			Universe.instance.canTap = false;
		}
		
		Time.timeScale = 1f;
	}
	
	public void ShowAuto()
	{
		if (!Progress.Rated)
		{
			if (!timerWorks)
			{
				ResetTimer();
			}
			
			CheckTimer();
		}
	}
	
	void ResetTimer()
	{
		timerWorks = true;
		// The wait grows in equal steps: with minutesBeforeAutoShow at 10, the first wait is 10
		// minutes, the next 20, then 30.
		startTime = DateTime.Now.AddMinutes(minutesBeforeAutoShow * countOfShows);
		countOfShows++;
	}
	
	void CheckTimer()
	{
		// If the wait has not run out, the menu is not shown, and ShowAuto has to be called again
		// to check later.
		if ((startTime - DateTime.Now).TotalSeconds <= 0f)
		{
			Show();
			ResetTimer();
		}
		else
		{
			timerWorks = true;
		}
	}
	
	private void ManualUpdate() 
	{
		question.text = "Do you like Monsterland?\nCould you please rate it in Store? It will help us to make more quality games!";
	}
	
	public void BT_Never()
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		values.Add("stage", GameManager.instance.currentStage);
		AnalyticsSystem.Send("rateMenu_Never", values);
		
		GameManager.instance.SoundClick();
		ani.SetInteger("state", 1);
		
		if (Universe.instance != null) 
		{
			Universe.instance.canTap = true;
		}
		
		Time.timeScale = 1f;
		
		// Setting Rated stops ShowAuto from ever opening the dialog again.
		Progress.Rated = true;
	}	
	
	public void BT_Ok()
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		values.Add("stage", GameManager.instance.currentStage);
		values.Add("level", GameManager.instance.currentLevel);
		AnalyticsSystem.Send("rateMenu_Ok", values);
		
		Application.OpenURL("market://details?id=com.example.monsterlandfairytails");
		goToRateIt = true;
		
		GameManager.instance.SoundClick();
		ani.SetInteger("state", 1);
		
		if (Universe.instance != null) 
		{
			Universe.instance.canTap = true;
		}
		
		Time.timeScale = 1f;
	}
	
	void OnApplicationPause(bool isPause)
	{
		if (isPause) 
		{
			if (goToRateIt)
			{
				// The pause time is saved so that the resume branch can measure the time away.
				PlayerPrefs.SetString("rateTime", DateTime.Now.ToString());
			}
			else
			{
				PlayerPrefs.SetString("rateTime", string.Empty);
			}
		}
		else
		{
			if (goToRateIt)
			{
				if (PlayerPrefs.GetString("rateTime") != string.Empty)
				{
					TimeSpan totalTime = DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("rateTime"));
					print("PassedTime: " + totalTime.Seconds);
					
					// Only a trip away longer than 10 seconds counts as rated, and a quicker
					// return leaves the prompt active.
					if (totalTime.TotalSeconds > 10)
						Progress.Rated = true;
				}
				
				goToRateIt = false;
			}
		}
	}
	
	public void BT_Close()
	{
		goToRateIt = false;
		Dictionary<string, object> values = new Dictionary<string, object>();
		values.Add("stage", GameManager.instance.currentStage);
		values.Add("level", GameManager.instance.currentLevel);
		AnalyticsSystem.Send("rateMenu_Cancel", values);
		
		GameManager.instance.SoundClick();
		ani.SetInteger("state", 1);
		
		if (Universe.instance != null) 
		{
			Universe.instance.canTap = true;
		}
		
		Time.timeScale = 1f;
	}

	
	public void A_Hide()
	{
		base.Hide();
	}
}
