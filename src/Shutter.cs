/*
 * Full-screen fade overlay driven by the alpha of a CanvasGroup on the same object. Show activates
 * the object, resets alpha to 0 and tweens it to 1, then calls the caller's callback, so the
 * caller can swap screens while they are covered. Hide tweens alpha back to 0 and deactivates the
 * object; with a positive delay it first waits in real time.
 */
using UnityEngine;
using System.Collections;
using SimpleTween;
using UnityEngine.UI;

public class Shutter : MonoBehaviour
{

	private CanvasGroup screenFade;
	
	public bool startStateIsHidden = false;
	public Text textField;
	public GameObject logo;
	public bool isShowLogo;
	
	public Image bg;

	[Range(0f, 5f)]
	public float timeToHide = 0.5f;

	[Range(0f, 5f)]
	public float timeToShow = 0.5f;

	void Awake()
	{
		// Awake caches the CanvasGroup, so it must be on this object before Show or Hide run.
		screenFade = gameObject.GetComponent<CanvasGroup>();
		if (startStateIsHidden)
		{
			screenFade.alpha = 0f;
 
		}
		else
		{
			screenFade.alpha = 1f;
		}

	}

	public void Show(Callback onCompletedCB, float delay = 0f)
	{
		if(logo != null)
		{
			if(isShowLogo)
				logo.SetActive(true);
			else
				logo.SetActive(false);
		}

		gameObject.SetActive(true);
		screenFade.alpha = 0f;



		SimpleTweener.AddTween(() => screenFade.alpha, x => screenFade.alpha = x, 1f, timeToShow)
			.OnCompleted(onCompletedCB)
			.Delay(delay);
		
	}

	public void Hide(float delay = 0f, Callback beforeComplete = null, float delayBeforeStart = 0f)
	{
		// beforeComplete runs at once, before any delay or fade, not when the fade ends.
		if(beforeComplete != null)
			beforeComplete();

		if(delay > 0f)
		{
			StartCoroutine(ShutterCoroutine(delay, timeToHide));
		}
		else if (gameObject.activeSelf)
		{
			SimpleTweener.AddTween(() => screenFade.alpha, x => screenFade.alpha = x, 0f, timeToHide)
				.OnCompleted(() => gameObject.SetActive(false))
				.Delay(delayBeforeStart);
		}
	
	}

	private IEnumerator ShutterCoroutine(float delay, float time)
	{
		// WaitForSecondsRealtime ignores Time.timeScale, so a delayed hide still proceeds while
		// the game is paused at scale 0.
		yield return new WaitForSecondsRealtime(delay);
		if (gameObject.activeSelf)
		{
			SimpleTweener.AddTween(() => screenFade.alpha, x => screenFade.alpha = x, 0f, time)
				.OnCompleted(() => gameObject.SetActive(false));
		}
	}
}
