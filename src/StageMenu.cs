/*
 * Drives the stage selection screen: a horizontal strip of stage cards with page toggles and arrow
 * buttons, moved by buttons or finger swipes. Awake and InitStages size the screen from
 * GameManager.starsForOpenStage and show one more card and toggle than that list holds. InitStages
 * marks each card locked or open from collected stars and Progress.GetTale. Page changes set
 * curToggle and call DoTween, which moves stageMenu to -WW times curToggle and refreshes the
 * toggles and arrows. Two half-second coroutines gate input, and stage buttons fade through the
 * shutter into the level menu or cartoon.
 */
using UnityEngine;
using System.Collections;
using SimpleTween;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageMenu : Menu
{
	#region Variables
	public Animator ani;

	public GameObject stageMenu;


	public GameObject leftButton;
	public GameObject rightButton;

	public GameObject buttoNoAds;

	/// <summary>
	/// Index of the page in view, from 0 to countOfStages inclusive.
	/// </summary>
	public int curToggle;

	/// <summary>
	/// Set in Awake to the number of star thresholds; pages run from 0 to countOfStages, so the
	/// extra last page is the final card, which InitStages never star-locks.
	/// </summary>
	public int countOfStages;

	public List<GameObject> toggles = new List<GameObject>();
	public List<GameObject> stages = new List<GameObject>();

	/// <summary>
	/// Cleared for 0.5 s by Canswipe after each move; the drag and swipe-end handlers ignore
	/// gestures while it is false.
	/// </summary>
	public bool canSwipe = false;

	private float coef = 1f;
	/// <summary>
	/// Tween duration in seconds; On_Swipe overwrites it from the drag distance, so later button
	/// moves reuse the value from the last drag.
	/// </summary>
	public float time = 1f;

	/// <summary>
	/// Width of one page in the strip's units; page n sits at x = -WW * n.
	/// </summary>
	public int WW = 800;

	private bool canSwipeManual = true;

	/// <summary>
	/// Screen width divided by WW, set in OnEnable; pixel drag distances are divided by it to turn
	/// them into page units.
	/// </summary>
	private float coefScreen = 1f;

	/// <summary>
	/// Set false during a drag and set true again 0.5 s after a DoTween, so buttons do not fire
	/// while the strip is moving.
	/// </summary>
	private bool canClickButton = true;

	#endregion

	
	/// <summary>
	/// Runs after Awake has set countOfStages, which both calls index up to.
	/// </summary>
	void Start()
	{
		CheckToggles();
		InitStages();
	}

	void Awake()
	{
		// With three thresholds, countOfStages is 3 and indices 0 to 3 are shown, so the toggles
		// and stages lists need at least countOfStages + 1 entries.
		countOfStages = GameManager.instance.starsForOpenStage.Count;
		for (int i = 0; i < toggles.Count; i++)
		{
			if (i <= countOfStages)
			{
				toggles[i].SetActive(true);
			}
			else
			{
				toggles[i].SetActive(false);
			}
		}
		for (int i = 0; i < stages.Count; i++)
		{
			if (i <= countOfStages)
			{
				stages[i].SetActive(true);
			}
			else
			{
				stages[i].SetActive(false);
			}
		}
	}

	public void BT_Facebook()
	{
		GameManager.instance.SoundClick();
		LinksManager.Facebook();
	}

	public void BT_Twitter()
	{
		GameManager.instance.SoundClick();
		LinksManager.Twitter();
	}

	private void CheckToggles()
	{
		// Only the current page's toggle is on; the left arrow hides at page 0 and the right arrow
		// at countOfStages.
		for(int i = 0; i <= countOfStages; i++)
		{
			if(curToggle == i)
				toggles[i].GetComponent<BToggle>().isOn = true;
			else
				toggles[i].GetComponent<BToggle>().isOn = false;
		}

		if(curToggle == 0)
			leftButton.SetActive(false);
		else
			leftButton.SetActive(true);

		if(curToggle == countOfStages)
			rightButton.SetActive(false);
		else
			rightButton.SetActive(true);
	}

	public void InitStages()
	{
		for(int i = 0; i <= countOfStages; i++)
		{
			if(i != countOfStages)
			{
				stages[i].GetComponent<Stage>().comingSoon.SetActive(false);
				// A card opens when total stars reach its threshold. Below it, a card other than
				// the first still opens when Progress.GetTale(i + 1) is true, so card 1 checks
				// tale 2, the lowest number BT_UnlockTale handles.
				if(Progress.TotalStars(0) < GameManager.instance.starsForOpenStage[i])
				{
					if(i > 0 && Progress.GetTale(i + 1))
					{
						stages[i].GetComponent<Stage>().locker.SetActive(false);

						//iAP
						if(stages[i].GetComponent<Stage>().buttonShop != null)
						stages[i].GetComponent<Stage>().buttonShop.SetActive(false);

						//text
						stages[i].GetComponent<Stage>().comics.SetActive(true);

						stages[i].GetComponent<Button>().interactable = true;
						stages[i].GetComponent<Stage>().plateStars.SetActive(false);
					}
					else
					{
						stages[i].GetComponent<Button>().interactable = false;
						stages[i].GetComponent<Stage>().plateStars.SetActive(true);
						stages[i].GetComponent<Stage>().comics.SetActive(true);
						stages[i].GetComponent<Stage>().locker.SetActive(true);
						if(stages[i].GetComponent<Stage>().buttonShop != null)
							stages[i].GetComponent<Stage>().buttonShop.SetActive(true);
						

						// Locked cards show progress as collected over required, e.g. 12/30.
						stages[i].GetComponent<Stage>().countOfStars.text = Progress.TotalStars(0) + "/" + GameManager.instance.starsForOpenStage[i];
					}
				}
				else
				{
					stages[i].GetComponent<Stage>().locker.SetActive(false);

					if(stages[i].GetComponent<Stage>().buttonShop != null)
					stages[i].GetComponent<Stage>().buttonShop.SetActive(false);
					stages[i].GetComponent<Button>().interactable = true;
					stages[i].GetComponent<Stage>().comics.SetActive(true);
					stages[i].GetComponent<Stage>().plateStars.SetActive(false);
				}
			}

			else
			{
				//last stage
		
				stages[i].GetComponent<Button>().interactable = true;
				// The final card is always clickable and never star-locked or sold.
				stages[i].GetComponent<Image>().enabled = true;
				stages[i].GetComponent<Stage>().comingSoon.SetActive(false);

				stages[i].GetComponent<Stage>().Header.gameObject.SetActive(true);
				stages[i].GetComponent<Stage>().countOfStars.gameObject.SetActive(false);

				stages[i].GetComponent<Stage>().plateStars.SetActive(false);
				stages[i].GetComponent<Stage>().locker.SetActive(false);

				stages[i].GetComponent<Stage>().comics.SetActive(true);
				if(stages[i].GetComponent<Stage>().buttonShop != null)
					stages[i].GetComponent<Stage>().buttonShop.SetActive(false);
			}
		}
	}

	public override void Show()
	{
		base.Show();
		ManualUpdate();
		// Hide(0.2f) waits 0.2 s of real time before fading the shutter out; canClickButton is
		// reset in case a drag left it false.
		MenuManager.instance.shutter.Hide(0.2f);
		canClickButton = true;
		MenuManager.instance.HUDMenu.Show();
	}
	public void ManualUpdate()
	{
		InitStages();
	}

	public void BT_Toggle(int toggle)
	{
		if(canClickButton)
		{
			StartCoroutine(Canswipe());
			// Clicking the toggle of the current page still runs the tween but plays no sound.
			if(curToggle != toggle)
				GameManager.instance.SoundClick();
			curToggle = toggle;
			DoTween();
		}
	}

	public void BT_Left()
	{
		if(canClickButton)
		{
			GameManager.instance.SoundClick();
			MoveLeft();
		}
	}
	private void MoveLeft()
	{
		StartCoroutine(Canswipe());
		// At page 0 curToggle stays put, but DoTween still runs and snaps the strip back after a
		// drag past the edge.
		if(curToggle > 0)
		{
			curToggle--;
			DoTween();
		}
		else
		{
			DoTween();
		}
	}
	public void BT_Right()
	{
		if(canClickButton)
		{
			MoveRight();
			GameManager.instance.SoundClick();
		}
	}
	private void MoveRight()
	{
		StartCoroutine(Canswipe());
		if(curToggle < countOfStages)
		{
			curToggle++;
			DoTween();
		}
		else
		{
			DoTween();
		}
	}
	public void BT_UnlockTale(int tale)
	{
		if(canClickButton)
		{
			StartCoroutine(Canswipe());
			GameManager.instance.SoundClick();

			if(tale == 2)
			{
				StoreManager.instance.Buy("World2");
			}
			else if(tale == 3)
			{
				StoreManager.instance.Buy("World3");
			}
			else if(tale == 4)
			{
				StoreManager.instance.Buy("World4");
			}
			else if(tale == 5)
			{
				StoreManager.instance.Buy("World5");
			}
		}
	}
	public void BT_Stage(int stage)
	{
		if(canClickButton)
		{
			StartCoroutine(Canswipe());
			GameManager.instance.SoundClick();

			// Stage 6 opens an external link instead of a stage. For the others, an AvailableLevel
			// of 1 runs BT_Cartoon; otherwise the shutter covers the screen and the level menu
			// opens.
			if(stage != 6)
			{
				GameManager.instance.currentStage = stage;
				if(Progress.AvailableLevel(stage) == 1)
				{
					BT_Cartoon();
				}
				else
				{
					MenuManager.instance.shutter.Show(() => sh_BT_Stage());
				}
			}
			else{
				LinksManager.Game_2();
			}
		}
	}

	/// <summary>
	/// Called by the shutter once it is fully shown, so the level menu replaces this one while the
	/// screen is covered.
	/// </summary>
	void sh_BT_Stage()
	{
		MenuManager.instance.GetLevelMenu().Show();
		Hide();
	}
	
	public void BT_Cartoon()
	{
		MenuManager.instance.shutter.Show(() => t_StartCartoon());
		SoundManager.instance.StopMusic();
	}

	/// <summary>
	/// Under the shutter: set the background and load the cartoon for currentStage, show the
	/// cartoon menu, then hide the HUD and this menu.
	/// </summary>
	void t_StartCartoon()
	{
		Background.Set(GameManager.instance.currentStage);
		GameManager.instance.LoadCartoon();
		MenuManager.instance.cartoonMenu.Show();
		MenuManager.instance.HUDMenu.Hide();
		
		Hide();
	}

	#region Tweens
	public void DoTween()
	{		
		// Target is the world x of the point (-WW * curToggle, 0, 0) in this menu's local space;
		// with WW 800 and curToggle 2 that is local x -1600, reached over time seconds.
		iTween.MoveTo(stageMenu, iTween.Hash("x", transform.TransformPoint(-WW*curToggle, 0, 0).x, "time", coef *1f*time));
		CheckToggles();
		// Buttons unlock 0.5 s later, whatever the tween's own duration.
		StartCoroutine(CanClickButton());
	}
	#endregion

	public void BT_Back()
	{
		if(canClickButton)
		{
			StartCoroutine(Canswipe());
			GameManager.instance.SoundClick();
			MenuManager.instance.shutter.Show(() => sh_BT_Back());
		}
	}

	void sh_BT_Back()
	{
		Hide();
		MenuManager.instance.HUDMenu.Hide();
		MenuManager.instance.mainMenu.Show();
	}

	public void BT_Shop()
	{
		if(canClickButton)
		{
			StartCoroutine(Canswipe());
			GameManager.instance.SoundClick();
			StoreManager.instance.Buy("noads");
		}
	}

	public void A_Hide()
	{
		base.Hide();
	}

	void Update()
	{
		CheckMenusOnScene();
	}

	private void CheckMenusOnScene()
	{
		// Checked every frame, so the no-ads button disappears as soon as Progress.Ads becomes 1.
		if(Progress.Ads == 1)
			buttoNoAds.SetActive(false);
		else
			buttoNoAds.SetActive(true);
	}
	#region Swipe

	void OnDisable()
	{
		// Swipe events are subscribed on enable and removed here, so a disabled menu does not
		// react to gestures.
		UnsubscribeEvent();
	}

	void OnEnable()
	{
		canSwipe = true;
		coefScreen = (float)(Screen.width) / (float)(WW);
		// Subscribe events
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}

	private void UnsubscribeEvent(){
		//Unsuscribe events
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}

	void On_SwipeStart(Gesture gesture)
	{
	}

	private void BT_Return()
	{
		DoTween();
	}
	void On_SwipeEnd(Gesture gesture)
	{
		if(canSwipe && canSwipeManual)
		{
			
			// A swipe changes page only when the finger travelled more than WW / 2.5 horizontally
			// (320 for WW 800); shorter swipes, or ones with another direction, snap back to the
			// current page.
			float abs = Mathf.Abs(gesture.startPosition.x - gesture.position.x);
			if(abs > WW/2.5f)
			{
				// A leftward swipe shows the next page (MoveRight) and a rightward one shows the
				// previous page.
				if(gesture.swipe.ToString() == "Left")
				{
					MoveRight();
					StartCoroutine(Canswipe());
				}
				else if(gesture.swipe.ToString() == "Right")
				{
					MoveLeft();
					StartCoroutine(Canswipe());
				}
				else
				{
					BT_Return();
					StartCoroutine(Canswipe());
				}
			}
			else
			{
				BT_Return();
				StartCoroutine(Canswipe());
			}
		}
	}

	/// <summary>
	/// Each call starts its own 0.5 s wait, so an earlier coroutine can set canSwipe true while a
	/// later one is still waiting.
	/// </summary>
	private IEnumerator Canswipe()
	{
		canSwipe = false;
		yield return new WaitForSeconds(0.5f);
		canSwipe = true;
	}
	private IEnumerator CanClickButton()
	{
		yield return new WaitForSeconds(0.5f);
		canClickButton = true;
	}

	void On_Swipe(Gesture gesture)
	{
		if(canSwipe && canSwipeManual)
		{
			
			//delta
			float res = -(gesture.startPosition.x - gesture.position.x) / (coefScreen);
			float res2 = (res / coefScreen)/2f;

			//delta
			float abs = (gesture.startPosition.x - gesture.position.x);

			// Longer drags shorten the snap tween: time is the unused fraction of a page width,
			// floored at 0.5, so a 600 drag gives 0.25, raised to 0.5.
			time = (WW - Mathf.Abs(abs)) / WW;

			if(time < 0.5f)
				time = 0.5f;
			
			canClickButton = false;
			if(gesture.swipe != EasyTouch.SwipeDirection.Other)
			{
				// Only drags whose converted distance is below one page width move the strip live.
				if(res < WW)
				{
					if(curToggle == 0)
					{
						// abs below 0 means the finger moved right; at page 0 that would pull in
						// empty space before the first card, so the damped res2 is used.
						if(abs < 0)
						{
							stageMenu.transform.localPosition = new Vector3(-WW*curToggle + res2, stageMenu.transform.localPosition.y, stageMenu.transform.localPosition.z);
						}
						else
						{
							stageMenu.transform.localPosition = new Vector3(-WW*curToggle + res, stageMenu.transform.localPosition.y, stageMenu.transform.localPosition.z);
						}

					}
					else if(curToggle == countOfStages)
					{
						// At the last page, abs above 0 (finger moving left) would pull past the
						// end, so again res2 damps it.
						if(abs > 0)
						{
							stageMenu.transform.localPosition = new Vector3(-WW*curToggle + res2, stageMenu.transform.localPosition.y, stageMenu.transform.localPosition.z);
						}
						else
						{
							stageMenu.transform.localPosition = new Vector3(-WW*curToggle + res, stageMenu.transform.localPosition.y, stageMenu.transform.localPosition.z);
						}
					}
					else
					{
						stageMenu.transform.localPosition = new Vector3(-WW*curToggle + res, stageMenu.transform.localPosition.y, stageMenu.transform.localPosition.z);
					}
				}
			}
		}
	}
	#endregion


}
