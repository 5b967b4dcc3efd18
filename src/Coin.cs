/*
 * Drives one coin sprite through a two-leg iTween flight on unscaled time. After its delay it
 * fades in and flies to moveToPosition relative to parentObject, and on completion it flies to
 * moveToObject and turns invisible. Reset puts it back at its Awake position and hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Coin : MonoBehaviour
{
	public GameObject moveToObject;
	
	public Vector3 moveToPosition;
	
	public float time;
	
	public Vector3 startPosition;
	
	public float delay;
	
	public GameObject parentObject;

	void Awake()
	{
		startPosition = gameObject.transform.position;
	}
	
	public void Reset()
	{
		this.gameObject.transform.position = startPosition;
		gameObject.GetComponent<Image>().CrossFadeAlpha(0f, 0f, true);
	}
	
	public void MoveToObject()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", moveToObject.transform.position, "time", time, "onstart", "OnStartMoveToObject", "easetype", iTween.EaseType.easeInSine, "oncomplete", "OnCompleteMoveToObject", "ignoretimescale", true));
	}
	
	public void MoveToPosition()
	{
		this.gameObject.transform.localPosition = Vector3.zero;
		// The coroutine is started by name so that Destroy can stop it with StopCoroutine and the
		// same string.
		StartCoroutine("cMoveToPosition");
	}
	
	IEnumerator cMoveToPosition()
	{
		yield return new WaitForSecondsRealtime(delay);
		// The oncomplete hook names MoveToObject, which starts the second leg once this one ends.
		iTween.MoveTo(this.gameObject, iTween.Hash("position", parentObject.transform.TransformPoint(moveToPosition), "time", 0.5f, "oncomplete", "MoveToObject", "onstart", "OnStartMoveToPosition", "ignoretimescale", true));
	}
	
	private void OnCompleteMoveToObject()
	{
		gameObject.GetComponent<Image>().CrossFadeAlpha(0f, 0f, true);
	}
	
	public void Destroy()
	{
		StopCoroutine("cMoveToPosition");
	}
	
	private void OnStartMoveToObject() 
	{
	}
	
	private void OnStartMoveToPosition() 
	{
		gameObject.GetComponent<Image>().CrossFadeAlpha(1f, 0.2f, true);
	}
}
