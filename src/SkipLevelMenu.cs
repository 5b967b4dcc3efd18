/*
 * Popup offering to skip a level by watching a rewarded video; taps on the game world are blocked
 * while it is open.
 */
using UnityEngine;
using SimpleTween;
using UnityEngine.UI;

public class SkipLevelMenu : Menu
{
	public Animator ani;

	public Text description;
	public Text buttonOk;
	public Text buttonCancel;

	public override void Show()
	{
		ani.SetInteger("state", 0);
		base.Show();
		ManualUpdate();

		Universe.instance.canTap = false;
	}
	
	void ManualUpdate()
	{
	}

	public void BT_Ok()
	{
		// The popup closes and restores tapping and time scale before the "skip" video is
		// requested.
		BT_Close();
		AdsManager.instance.ShowRewardedVideo("skip");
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
