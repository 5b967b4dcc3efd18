/*
 * In-game HUD. Show clears the skip flag and sets the cookie icons to the sprite for the current
 * stage. ManualUpdate shows the skip button after three restarts and shows the star icons
 * according to the Universe flags. ShowAlarmy spends one Alarmy booster: it plays a character
 * animation and zooms the camera onto the Senior object, then after three seconds it opens the win
 * menu with the earned stars and hides the HUD.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameMenu : Menu 
{
	public Animator ani;
	
	public Text levelText;
	
	public GameObject iconTap;
	
	public Text iconTapText;

	public GameObject iconCookie;
	
	public GameObject iconCookieUp;
	
	public GameObject iconCookieDown;
	
	public Text countOfBoosters;
	
	public GameObject skipButton;
	
	public GameObject skipText;
	
	public List<Sprite> cookies = new List<Sprite>();
	
	private GameObject cm;
	
	private bool skiped;
	
	public override void Show()
	{
		base.Show();
		
		ani.SetInteger("state", 0);
		
		skiped = false;
		
		// cookies is indexed by stage minus one, so stage 1 uses the first sprite and the list
		// needs an entry for every stage.
		iconCookieUp.GetComponent<Image>().sprite = cookies[GameManager.instance.currentStage-1];
		iconCookieDown.GetComponent<Image>().sprite = cookies[GameManager.instance.currentStage-1];
	}
	
	public void BT_Pause()
	{
		GameManager.instance.SoundClick();
		
		MenuManager.instance.pauseMenu.Show();
		MenuManager.instance.gameMenu.Hide();
	}
	
	
	public void BT_SkipLevel()
	{
		MenuManager.instance.skipLevelMenu.Show();
		
		if (Universe.instance != null) 
		{
			Universe.instance.canTap = false;
		}
		
		Time.timeScale = 0f;
	}
	
	
	public void ShowAlarmy()
	{
		// skiped blocks a second booster while one is in progress and is cleared when the
		// coroutine finishes.
		if (!skiped)
		{
			Universe.instance.canTap = false;
			
			// Taps are blocked before the busy check, and the booster itself only runs when
			// Universe reports no action in progress.
			if (Universe.instance.isDoings == false)
			{
				GameManager.instance.SoundClick();
				GameManager.instance.countOfRestarts = 0;
				
				skiped = true;
				
				Progress.Alarmy--;
				
				Senior senior = FindObjectOfType<Senior>();
				cm = GameObject.FindGameObjectWithTag("MainCamera");
				
				Jenny jenny = FindObjectOfType<Jenny>();
				
				// Animation state 10 is used when there is no hat or when Jenny has started a
				// jump, and state 11 is used with a hat otherwise.
				if (senior.isHat)
				{
					if (jenny.startJump)
					{
						senior.animator.SetInteger("state", 10);
					}
					else
					{
						senior.animator.SetInteger("state", 11);
					}
				}
				else
				{
					senior.animator.SetInteger("state", 10);
				}
				
				iTween.MoveTo(cm, iTween.Hash(
						"position", new Vector3(senior.transform.position.x, senior.transform.position.y + 0.5f, senior.transform.position.z),
						"time", 0.5f,
						"easetype", iTween.EaseType.easeInSine
						));
				

				cm.GetComponent<Camera>().nearClipPlane = 0f;
				
				float fromOs = cm.GetComponent<Camera>().orthographicSize;
				
				// ValueTo calls OsUpdate each frame, tweening the orthographic size to 5 plus
				// coefCamera over half a second alongside the camera move.
				iTween.ValueTo(gameObject, iTween.Hash(
					"from", fromOs,
					"to", 5f + GameManager.instance.coefCamera,
					"time", 0.5f,
					"easetype", iTween.EaseType.easeInSine,
					"onupdate", "OsUpdate"
				));
				
				Universe.instance.isAlarmy = true;
				StartCoroutine(c_BT_SkipLevel());
				
				(MenuManager.instance.gameMenu as GameMenu).ManualUpdate();
			}
		}
	}
	
	void OsUpdate(float os)
	{
		cm.GetComponent<Camera>().orthographicSize = os;
	}
	
	
	IEnumerator c_BT_SkipLevel()
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		values.Add("stage", GameManager.instance.currentStage);
		values.Add("level", GameManager.instance.currentLevel);
		AnalyticsSystem.Send("booster_Used", values);
		
		// WaitForSeconds uses scaled time, so the delay stretches or stalls if the time scale
		// changes during it.
		yield return new WaitForSeconds(3f);

		if (Universe.instance.isCookieStar == false) 
		{
			(MenuManager.instance.winMenu as WinMenu).starPosition3.SetActive(false);
		} 
		else 
		{
			(MenuManager.instance.winMenu as WinMenu).starPosition3.SetActive(true);
		}
		
		if (Universe.instance.isPopStar == false) 
		{
			(MenuManager.instance.winMenu as WinMenu).starPosition2.SetActive(false);
		} 
		else 
		{
			(MenuManager.instance.winMenu as WinMenu).starPosition2.SetActive(true);
		}
		
		(MenuManager.instance.winMenu as WinMenu).countOfStars = 0;
		
		// countOfStars is set to 0 above, so only the star positions chosen from the two Universe
		// flags vary.
		MenuManager.instance.winMenu.Show();
		MenuManager.instance.gameMenu.Hide();
		
		skiped = false;
	}
	
	public void BT_Magnet()
	{
	}
	
	public void ManualUpdate()
	{
		// Three or more restarts show the skip option, and ShowAlarmy resets the count to 0.
		if (GameManager.instance.countOfRestarts >= 3)
		{
			skipButton.SetActive(true);
			skipText.SetActive(true);
		}
		else
		{
			skipButton.SetActive(false);
			skipText.SetActive(false);
		}
		
		if (Universe.instance != null)
		{

			if (Universe.instance.isCookieStar)
			{
				iconCookie.SetActive(true);
				iconCookieUp.SetActive(false);
			}
			else
			{
				iconCookie.SetActive(false);
			}
			
			if (Universe.instance.isPopStar)
			{
				iconTap.SetActive(true);
			}
			else
			{
				iconTap.SetActive(false);
			}
		}
	
	}
	
	public void ManualUpdateLevel()
	{
		levelText.text = "Level " + GameManager.instance.currentLevel;
	}
	
	public void ManualUpdateCookie()
	{
		iconCookieUp.SetActive(true);
	}
	
	public void ManualUpdateCount(int count)
	{
		iconTapText.text = count.ToString();
	}
	
	public override void Hide()
	{
		ani.SetInteger("state", 1);
		base.Hide();
	}

	public void A_Hide()
	{
		base.Hide();
	}
}
