/*
 * Menu with no content logic; it shows and hides through the Menu base.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeductEnergyMenu : Menu 
{
	public Animator ani;
	
	public override void Show()
	{
		base.Show();
		ManualUpdate();
	}
	
	private void ManualUpdate()
	{
	}
	
	public void A_Hide()
	{
		
		base.Hide();
	}
}
