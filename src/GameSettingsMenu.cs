/*
 * Settings panel whose buttons each play the click sound and then open another menu, restore store
 * purchases, show achievements or open the policy page in a browser. Awake hides the
 * restore-purchases button and shows the policy one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingsMenu : Menu
{
	public GameObject _RestorePurchases;
	public GameObject _RestoreGifts;
	public GameObject _ClearProgress;
	public GameObject _Awards;
	public GameObject _Eula;
	
	public Animator ani;
	
	public SoundButton soundButton;
	
	int trick;
	
	void Awake()
	{
		_RestorePurchases.SetActive(false);
		_Eula.SetActive(true);

	}
	
	public void OnEnable()
	{
		
	}
	
	public override void Show()
	{
		soundButton.ManualUpdate();
		ani.SetInteger("state", 0);
		base.Show();
		ManualUpdate();
	}
	
	private void ManualUpdate()
	{
	}
	
	public void BT_Language()
	{
	}
	
	public void BT_ClearProgress()
	{
		GameManager.instance.SoundClick();
		
		// onScene prevents the reset dialog from being opened again while it is already up.
		if (!MenuManager.instance.resetMenu.onScene)
			MenuManager.instance.resetMenu.Show();
	}
	
	public void BT_RestorePurchases()
	{
		GameManager.instance.SoundClick();
		StoreManager.instance.RestorePurchases();
	}
	
	public void BT_Credits()
	{
		GameManager.instance.SoundClick();
		
		// The settings panel hides straight away, without its close animation, before the credits
		// open.
		A_Hide();
		MenuManager.instance.creditsMenu.Show();
	}
	
	public void BT_Awards()
	{
		GameManager.instance.SoundClick();
		SocialManager.ShowAchievements();
	}
	
	public void BT_EULA()
	{
		GameManager.instance.SoundClick();
		Application.OpenURL("http://studio.example/PrivacyPolicy.html");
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
