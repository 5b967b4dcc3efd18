/*
 * Menu shown over the story cartoon that displays a chapter title for the current stage and lets
 * the player skip to level 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CartoonMenu : Menu 
{
	public Animator ani;
	
	public Text tileName;
	
	public override void Show()
	{
		// The title stays hidden until ShowText has chosen its text.
		tileName.gameObject.SetActive(false);
		base.Show();
	}
	
	public void ShowText()
	{
		// Stages 1 to 5 map to the keys part_1 to part_5; for any other stage the label keeps its
		// previous text but is still shown.
		if (GameManager.instance.currentStage == 1)
		{
			tileName.text = LocalisationManager.GetValue("part_1");
		}
		
		if (GameManager.instance.currentStage == 2)
		{
			tileName.text = LocalisationManager.GetValue("part_2");
		}
		
		if (GameManager.instance.currentStage == 3)
		{
			tileName.text = LocalisationManager.GetValue("part_3");
		}
		
		if (GameManager.instance.currentStage == 4)
		{
			tileName.text = LocalisationManager.GetValue("part_4");
		}
		
		if (GameManager.instance.currentStage == 5)
		{
			tileName.text = LocalisationManager.GetValue("part_5");
		}
		
		tileName.gameObject.SetActive(true);
	}
	
	
	public void BT_Skip()
	{
		GameManager.instance.currentLevel = 1;
		GameManager.instance.StartLevelAfterCartoon();
			
		SoundManager.instance.PlayMusic("musicGame", true);
		
		GameManager.instance.SoundClick();
	}
	
	public void A_Hide()
	{
		base.Hide();
	}
}
