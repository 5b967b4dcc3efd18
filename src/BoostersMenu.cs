/*
 * Offers more boosters when the player has run out: two coin-priced packs and a free option behind
 * a rewarded ad. Show pauses the game with a zero time scale and fills in the labels. Update
 * recolours the prices against the coin balance each frame and tracks the free-coins timer, and
 * BT_Buy spends coins through Progress. BT_Close only sets the animator's state to 1, while A_Hide
 * hides the menu and restores time, taps and the game menu.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class BoostersMenu : Menu 
{
	public Animator ani;
	public Text Header_text;
	public Text Description_text;
	public Text Value1_Description_text;
	public Text Value2_Description_text;
	public Text Value3_Description_text;
	public Text Bt1_text;
	public Text Bt2_text;
	public Text Bt3_text;
	public GameObject paidCoins_1;
	public GameObject paidCoins_2;
	public Image paidCoinsImage_1;
	public Image paidCoinsImage_2;
	public GameObject freeCoins;
	public int typeOfMenu;
	
	public override void Show()
	{
		base.Show();
		ManualUpdate();
		// A time scale of 0 freezes scaled gameplay while the menu is open, and A_Hide sets it
		// back to 1.
		Time.timeScale = 0f;
	}
	
	private void ManualUpdate()
	{
		Header_text.text = "Boosters are over!";
		Description_text.text = "Do you want to get more?";
		Value1_Description_text.text = "Get 3 Alarmy clocks";
		Value2_Description_text.text = "Get 10 Alarmy clocks";
		Value3_Description_text.text = "Watch ad to get free cookies";
		Bt1_text.text = GameManager.instance.price_countOfBoosters_Pack1.ToString();
		Bt2_text.text = GameManager.instance.price_countOfBoosters_Pack2.ToString();
		Bt3_text.text = "Free";
	}
	
	public void BT_Close()
	{
		GameManager.instance.SoundClick();
		ani.SetInteger("state", 1);
	}
	
	void Update()
	{
		// Runs every frame, so a price turns red as soon as the balance drops below it, e.g. 40
		// coins against a price of 50.
		if (Progress.Coins >= GameManager.instance.price_countOfBoosters_Pack1)
		{
			Bt1_text.color = Color.white;
		}
		else
		{
			Bt1_text.color = Color.red;
		}
		
		if (Progress.Coins >= GameManager.instance.price_countOfBoosters_Pack2)
		{
			Bt2_text.color = Color.white;
		}
		else
		{
			Bt2_text.color = Color.red;
		}
		
		// While the coins timer runs, the third button shows its countdown and cannot be pressed.
		if (TimerCoins.instance.isEnable == true)
		{
			Bt3_text.text = TimerCoins.instance.CurrentTimer;
			freeCoins.GetComponent<Button>().interactable = false;
		}
		else
		{
			freeCoins.GetComponent<Button>().interactable = true;
			Bt3_text.text = "Free";
		}
	}
	
	public void A_Hide()
	{
		
		base.Hide();
		Time.timeScale = 1f;
		Universe.instance.canTap = true;
		
		MenuManager.instance.gameMenu.Show();
		(MenuManager.instance.gameMenu as GameMenu).ManualUpdate();
	}
	
	public void BT_Buy(string value)
	{
		GameManager.instance.SoundClick();
		
		if (value == "alarmy_buy_1")
		{
			// Coins are checked before the boosters are added, so the balance never goes below
			// zero here, and a player who is short of coins gets the shop instead.
			if (Progress.Coins >= GameManager.instance.price_countOfBoosters_Pack1)
			{
				Progress.Alarmy += GameManager.instance.countOfBoosters_Pack1;
				Progress.Coins -= GameManager.instance.price_countOfBoosters_Pack1;
				ani.SetInteger("state", 1);
			}
			else
			{
				MenuManager.instance.shopMenu.Show();
			}
		}
		
		if (value == "alarmy_buy_2")
		{
			if (Progress.Coins >= GameManager.instance.price_countOfBoosters_Pack2)
			{
				Progress.Alarmy += GameManager.instance.countOfBoosters_Pack2;
				Progress.Coins -= GameManager.instance.price_countOfBoosters_Pack2;
				ani.SetInteger("state", 1);
			}
			else
			{
				MenuManager.instance.shopMenu.Show();
			}
		}
		
		if (value == "pack_free")
		{
			AdsManager.instance.ShowRewardedVideo("candies");
		}
		
		(MenuManager.instance.gameMenu as GameMenu).ManualUpdate();
	}
}
