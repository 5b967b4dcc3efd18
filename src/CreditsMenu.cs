/*
 * Credits screen with a hidden counter of logo taps, which A_Hide reads when the menu closes.
 */
using UnityEngine;

public class CreditsMenu : Menu 
{
	public Animator ani;
	
	private int countLogo;
	
	public override void Show()
	{
		countLogo = 0;
		
		ani.SetInteger("state", 0);
		base.Show();
		ManualUpdate();
	}
	
	private void ManualUpdate()
	{
		
	}
	
	public void BT_Logo()
	{
		countLogo++;
	}
	
	public void BT_Close()
	{
		GameManager.instance.SoundClick();
		ani.SetInteger("state", 1);
	}
	
	public void A_Hide()
	{
		base.Hide();
		
		// Exactly eight logo taps open the settings menu and exactly three start social sign-in,
		// while other counts do nothing.
		if (countLogo == 8)
		{
			MenuManager.instance.settingsMenu.Show();
		}
		
		if (countLogo == 3)
		{
			SocialManager.instance.BT_Authenticate();
		}
	}
}
