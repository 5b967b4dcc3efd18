/*
 * Edits quality level, target frame rate and screen scale in private copies, and applies them only
 * when the menu closes. OnEnable seeds the copies from the engine and GameManager values. Each
 * slider handler updates one copy and redraws every slider and label through ManualUpdate.
 * BT_Close pushes all three to QualitySettings, GameManager.scaleOfScreen with
 * Screen.SetResolution, and Application.targetFrameRate.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleTween;

public class SettingsMenu : Menu {

	public UnityEngine.Animator ani;

	public Slider SL_quiality;
	public Slider SL_sizeOfScreen;
	public Slider SL_currentFPS;

	public Button progressClear;
	public Button progressFill0;
	public Button progressFill3;
	public Button FPSCounter;


	public Text qualityText;
	public Text fpsText;
	public Text scaleText;

	private float scale;
	private int quality;
	private int fps;

	
	public void OnEnable()
	{
		scale = GameManager.instance.scaleOfScreen;
		quality = QualitySettings.GetQualityLevel();
		fps = Application.targetFrameRate;
		ManualUpdate();
		print(scale);
	}


	public override void Show()
	{
		ani.SetInteger("state", 0);
		base.Show();
		ManualUpdate();
	}

	void ManualUpdate()
	{
		//set values slider
		SL_sizeOfScreen.value = scale * 100;
		SL_currentFPS.value = fps;
		SL_quiality.value = quality;

		//set text for slider
		qualityText.text = "Quality: " + quality;
		fpsText.text = "FPS: " + fps;
		scaleText.text = "Scale " + scale* 100 + "% of screen";
	}

	public void BT_IDDQDID()
	{
		GameManager.instance.SoundClick();
		Progress.Coins += 1000;
	}

	public void BT_FillProgress(int i = 0)
	{
		GameManager.instance.SoundClick();
	}

	public void SL_Quality(Slider slider)
	{
		quality = (int)slider.value;
		ManualUpdate();
	}

	public void SL_FPS(Slider slider)
	{
		fps = (int)slider.value;
		ManualUpdate();
	}

	public void SL_SizeOfScreen(Slider slider)
	{
		// The slider value is truncated to a whole percent before dividing, so 87.6 becomes 0.87.
		scale = (int)slider.value / 100f;
		ManualUpdate();
	}

	public void BT_Counter()
	{
	}

	public void BT_Close()
	{
		GameManager.instance.SoundClick();
		ani.SetInteger("state", 1);

		//Apply settings
		QualitySettings.SetQualityLevel(quality);

		GameManager.instance.scaleOfScreen = scale;
		print(scale + " end " + Screen.currentResolution.width);
		// Resolution is the display's native size times the scale, cast down to int; at 0.5 on a
		// 1920x1080 display this requests 960x540 fullscreen.
		Screen.SetResolution((int)(Display.main.systemWidth * GameManager.instance.scaleOfScreen), (int)(Display.main.systemHeight * GameManager.instance.scaleOfScreen), true);
		Application.targetFrameRate = fps;
	}
	public void A_Hide()
	{
		base.Hide();
	}
}
