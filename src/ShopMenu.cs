/*
 * Shop popup listing two coin packs, an ad-removal purchase and a free-coins rewarded video.
 * ManualUpdate fills descriptions and amounts from the GameManager pack sizes. When Progress.Ads
 * equals 1 it also disables the ad-removal button. Update polls TimerCoins every frame: while its
 * cooldown runs, the free button is disabled and shows the remaining time; otherwise it shows
 * "Free". BT_Buy maps button keys to StoreManager product ids or the rewarded video, logging an
 * analytics event for each.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using SimpleTween;
using System.Collections.Generic;

public class ShopMenu : Menu
{
	public Animator ani;

	public Text Header_text;
	public Text Value1_Description_text;
	public Text Value2_Description_text;
	public Text Value3_Description_text;
	public Text Value4_Description_text;
	public Text Bt1_text;
	public Text Bt2_text;
	public Text Bt3_text;
	public Text Bt4_text;


	public GameObject buttonAds;
	public GameObject freeCoins;

	public Text countValue_1_text;
	public Text countValue_2_text;
	public Text countValue_3_text;


	public override void Show()
	{
		base.Show();
		ManualUpdate();
	}

	public void UpdateIAPButtons(){
		
	}

	public void ManualUpdate()
	{
		Header_text.text = "Shop";
		Value1_Description_text.text = "The pack of " + GameManager.instance.packOfCoins1 + " candies.";
		Value2_Description_text.text = "The pack of " + GameManager.instance.packOfCoins2 + " candies.";
		Value3_Description_text.text = "Remove intersitial Ads in the game.";
		Value4_Description_text.text = "Watch video Ad to get free candies";

		// The three count labels mirror the two pack sizes and the free-coins amount, read fresh
		// from GameManager on each Show.
		countValue_1_text.text = GameManager.instance.packOfCoins1.ToString();
		countValue_2_text.text = GameManager.instance.packOfCoins2.ToString();
		countValue_3_text.text = GameManager.instance.packOfFreeCoins.ToString();


		Bt1_text.text = "$0.99";
		Bt2_text.text = "$2.99";

		// A Progress.Ads value of 1 locks the ad-removal button; any other value leaves it
		// purchasable at $0.99.
		if(Progress.Ads == 1)
		{
			buttonAds.GetComponent<Button>().interactable = false;
			Bt3_text.text = "Accured";
		}
		else
		{
			buttonAds.GetComponent<Button>().interactable = true;
			Bt3_text.text = "$0.99";
		}
	}
	void Update()
	{
		// Polled every frame rather than on events, so the countdown text follows TimerCoins and
		// the button re-enables itself as soon as the timer stops.
		if(TimerCoins.instance.isEnable)
		{
			Bt4_text.text = TimerCoins.instance.CurrentTimer;
			freeCoins.GetComponent<Button>().interactable = false;
		}
		else
		{
			freeCoins.GetComponent<Button>().interactable = true;
			Bt4_text.text = "Free";
		}
	}
	public void BT_Sound()
	{
		GameManager.instance.SoundClick();
	}
	public void BT_Buy(string value)
	{
		if(value == "pack_1")
		{
			// Button keys and store product ids differ: "pack_1" buys product "500" and "pack_2"
			// buys "2000".
			StoreManager.instance.Buy("500");
			AnalyticsSystem.Send("shopMenu_buyPack1", new Dictionary<string, object>{
				{ "stage",GameManager.instance.currentStage},{"level",GameManager.instance.currentLevel}});
			
		}
		if(value == "pack_2")
		{
			StoreManager.instance.Buy("2000");
			AnalyticsSystem.Send("shopMenu_buyPack2", new Dictionary<string, object>{
				{ "stage",GameManager.instance.currentStage},{"level",GameManager.instance.currentLevel}});
		}

		if(value == "pack_free")
		{
			AnalyticsSystem.Send("coins_WatchVideo", new Dictionary<string, object>{
				{ "stage",GameManager.instance.currentStage},{"level",GameManager.instance.currentLevel}});
			AdsManager.instance.ShowRewardedVideo("candies");
		}

		if(value == "no_ads")
		{
			AnalyticsSystem.Send("shopMenu_buyAds", new Dictionary<string, object>{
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
