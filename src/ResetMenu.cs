/*
 * Confirmation popup that wipes saved progress but keeps the audio preferences.
 */
using UnityEngine;
using SimpleTween;

public class ResetMenu : Menu
{
	public Animator ani;

	public override void Show()
	{
		ani.SetInteger("state", 0);
		base.Show();
	}
	
	void ManualUpdate()
	{
		
	}

	public void BT_Ok()
	{
		BT_Close();
		// sfx and music are read before Progress.Clear and written back after it, so a reset keeps
		// the player's audio settings.
		int tmpSFX = PlayerPrefs.GetInt("sfx");
		int tmpMusic = PlayerPrefs.GetInt("music");
		Progress.Clear();
		PlayerPrefs.SetInt("sfx",tmpSFX);
		PlayerPrefs.SetInt("music",tmpMusic);
	}
	public void BT_Close()
	{
		GameManager.instance.SoundClick();
		ani.SetInteger("state", 1);

		if (Universe.instance != null)
			Universe.instance.canTap = true;
		Time.timeScale = 1f;
	}

	public void A_Hide()
	{
		base.Hide();
	}
}
