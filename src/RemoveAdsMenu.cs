/*
 * Shows a popup offering to turn off interstitial ads, either by a paid option or by watching a
 * rewarded video that keeps them off for a number of minutes read from GameManager. Show fills the
 * labels through ManualUpdate and logs an analytics event with the current stage and level. Each
 * frame Update reads TimerVideoTrick: while it runs, the free button is disabled and shows its
 * countdown, otherwise it shows "Free".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using SimpleTween;
using System.Collections.Generic;
public class RemoveAdsMenu : Menu
{
	public Animator ani;
	public Text Header_text;
	public Text Value1_Description_text;
	public Text Value2_Description_text;
	public Text Bt1_text;
	public Text Bt2_text;

	public GameObject buttonAds;
	public GameObject freeCoins;
	public Text countValue_1_text;
	public Text countValue_2_text;
	public override void Show()
	{
		base.Show();
		ManualUpdate();


		AnalyticsSystem.Send("buttonAds_Clicked", new Dictionary<string, object>{
			{ "stage",GameManager.instance.currentStage},{"level",GameManager.instance.currentLevel}});
	}

	public void ManualUpdate()
	{
		Header_text.text = "Disable Ads";
		Value1_Description_text.text = "Disable interstitial Ads forever";
		// The minute count is read from GameManager.incraseTimerOfAds when ManualUpdate runs, so
		// the label changes only on the next Show.
		Value2_Description_text.text = "Watch Video to keep ads for " + GameManager.instance.incraseTimerOfAds + " minutes";


		Bt1_text.text = "$0.99";
		Bt2_text.text = "Free";
	}
	void Update()
	{
		if(TimerVideoTrick.instance.isEnable)
		{
			Bt2_text.text = TimerVideoTrick.instance.CurrentTimer;
			freeCoins.GetComponent<Button>().interactable = false;
		}
		else
		{
			freeCoins.GetComponent<Button>().interactable = true;
			Bt2_text.text = "Free";
		}
	}
	public void BT_Sound()
	{
		GameManager.instance.SoundClick();
	}
	public void BT_Buy(string value)
	{
		// Each recognised key logs its own analytics event; "pack_free" also requests the rewarded
		// video with the "ads" tag, and any other string does nothing.
		if(value == "pack_free")
		{
			AnalyticsSystem.Send("buttonAds_WatchVideo", new Dictionary<string, object>{
				{ "stage",GameManager.instance.currentStage},{"level",GameManager.instance.currentLevel}});
			AdsManager.instance.ShowRewardedVideo("ads");
		}

		if(value == "no_ads")
		{
			AnalyticsSystem.Send("buttonAds_Buy", new Dictionary<string, object>{
				{ "stage",GameManager.instance.currentStage},{"level",GameManager.instance.currentLevel}});
		}
	}
	public void BT_Close()
	{
		GameManager.instance.SoundClick();
		ani.SetInteger("state", 1);
	}

	public void A_Hide()
	{
		base.Hide();
	}
}
