/*
 * Energy refill dialog with two modes chosen by typeOfMenu: 0 is opened by the player, and 1 means
 * energy ran out during play. ManualUpdate fills in the texts when the menu is shown, and Update
 * keeps the price colour and the video button in step with coins, energy and the video timer.
 * BT_Buy refills energy for coins or requests a rewarded video. In mode 1, closing or buying also
 * restores the time scale and taps and returns to the game menu.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class EnergyMenu : Menu 
{
	public Animator ani;
	
	public Text Header_text;
	public Text Description_text;
	public Text Description2_text;
	public Text Value1_Description_text;
	public Text Value2_Description_text;
	public Text Bt1_text;
	public Text Bt2_text;
	public GameObject paidCoins;
	public Image paidCoinsImage;
	public GameObject freeCoins;
	public int typeOfMenu;
	
	public override void Show()
	{
		base.Show();
		ManualUpdate();
	}
	
	private void ManualUpdate()
	{
		if (typeOfMenu == 0)
		{
			Header_text.text = "Energy";
			
			// Only when energy is exactly at its maximum are both buttons disabled and the price
			// image dimmed to 30% alpha.
			if (Progress.Energy == GameManager.instance.countOfEnergy)
			{
				Description_text.text = "Looks like you have enough energy!";
				paidCoins.GetComponent<Button>().interactable = false;
				freeCoins.GetComponent<Button>().interactable = false;
				
				Color alpha = paidCoinsImage.color;
				alpha.a = 0.3f;
				paidCoinsImage.color = alpha;
			}
			else
			{
				Description_text.text = "Do you want to refill energy?";
				paidCoins.GetComponent<Button>().interactable = true;
				freeCoins.GetComponent<Button>().interactable = true;
				
				Color alpha = paidCoinsImage.color;
				alpha.a = 1f;
				paidCoinsImage.color = alpha;
			}
		}
		else
		if (typeOfMenu == 1)
		{
			Header_text.text = "Energy is over";
			Description_text.text = "Do you want to refill energy?";
		}
		
		Value1_Description_text.text = "Restore full energy";
		Value2_Description_text.text = "Watch video Ad to resore full energy";
		Bt1_text.text = GameManager.instance.priceOfEnergy.ToString();
		Bt2_text.text = "Free";
		
		// A restore time of 5, for example, gives "Every 5 minutes you'll refill +1 point of
		// energy."
		Description2_text.text = "Every " + GameManager.instance.timeToRestoreEnergy + " minutes you'll refill +1 point of energy.";
	}
	
	public void BT_Close()
	{
		GameManager.instance.SoundClick();
		
		if (typeOfMenu == 1)
		{
			Time.timeScale = 1f;
			
			// With energy left the game resumes, and with none the shutter plays and sh_Exit
			// leaves the level for the level menu.
			if (Progress.Energy > 0)
			{
				MenuManager.instance.gameMenu.Show();
				Universe.instance.canTap = true;
				
				ani.SetInteger("state", 1);
			}
			else
			{
				MenuManager.instance.shutter.Show(new SimpleTween.Callback(sh_Exit));
			}
		}
		else
		{
			ani.SetInteger("state", 1);
		}
	}
	
	void sh_Exit()
	{
		GameManager.instance.ExitLevel();
		
		MenuManager.instance.GetLevelMenu().Show();
		
		this.Hide();
	}
	
	void Update()
	{
		// At full energy the price stays white and the free button stays disabled, even when the
		// video timer is idle.
		if (Progress.Energy != GameManager.instance.countOfEnergy)
		{
			if (Progress.Coins >= GameManager.instance.priceOfEnergy)
			{
				Bt1_text.color = Color.white;
			}
			else
			{
				Bt1_text.color = Color.red;
			}
			
			if (TimerVideo.instance.isEnable == true)
			{
				Bt2_text.text = TimerVideo.instance.CurrentTimer;
				freeCoins.GetComponent<Button>().interactable = false;
			}
			else
			{
				Bt2_text.text = "Free";
				freeCoins.GetComponent<Button>().interactable = true;
			}
		}
		else
		{
			Bt1_text.color = Color.white;
			
			if (TimerVideo.instance.isEnable == true)
			{
				Bt2_text.text = TimerVideo.instance.CurrentTimer;
			}
			else
			{
				Bt2_text.text = "Free";
			}
			freeCoins.GetComponent<Button>().interactable = false;
		}
	}
	
	public void A_Hide()
	{
		base.Hide();
	}
	
	public void BT_Buy(string value)
	{
		GameManager.instance.SoundClick();
		
		if (value == "energy_buy")
		{
			// Energy is set to the maximum rather than increased by one, and coins are only spent
			// when the balance covers the price.
			if (Progress.Coins >= GameManager.instance.priceOfEnergy)
			{
				Progress.Energy = GameManager.instance.countOfEnergy;
				Progress.Coins -= GameManager.instance.priceOfEnergy;
				
				ani.SetInteger("state", 1);
				
				if (typeOfMenu == 1)
				{
					MenuManager.instance.gameMenu.Show();
					Time.timeScale = 1f;
					Universe.instance.canTap = true;
				}
				
				(MenuManager.instance.addItemsMenu as AddItemsMenu).typeOfMenu = AddItemsMenu.Type.Energy;
				(MenuManager.instance.addItemsMenu as AddItemsMenu).countOfItems = "Full Energy";

				MenuManager.instance.addItemsMenu.Show();
			}
			else
			{
				MenuManager.instance.shopMenu.Show();
			}
		}
		
		if (value == "energy_free")
		{
			AdsManager.instance.ShowRewardedVideo("energy");
		}
	}
}
