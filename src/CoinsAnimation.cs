/*
 * Plays a burst of reward coins. Reset enables only the first countOfCoins children and gives them
 * staggered delays. ManualStart waits delay seconds of real time, launches each active Coin and
 * then picks a sound by count. Awake records each coin's local position as its first target, so
 * the layout set in the scene becomes the shape of the spread.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CoinsAnimation : MonoBehaviour
{
	public GameObject moveToObject;
	
	public int countOfCoins;
	
	public float delay;
	
	public float time = 1f;
	
	public List<GameObject> coins = new List<GameObject>();

	void Awake()
	{
		countOfCoins = 0;
		
		for (int i = 0; i < coins.Count; i ++)
		{
			coins[i].GetComponent<Coin>().moveToPosition = coins[i].transform.localPosition;
			coins[i].GetComponent<Coin>().parentObject = gameObject;
		}
		
		Reset();
	}
	
	public void Reset()
	{
		float coinDelay = 0f;
		
		for (int i = 0; i < coins.Count; i ++)
		{
			coins[i].GetComponent<Coin>().Reset();
			
		
			// Each enabled coin starts 0.03 s after the previous one, e.g. with three coins the
			// delays are 0.03, 0.06 and 0.09.
			if (i < countOfCoins)
			{
				coins[i].SetActive(true);
				
				coinDelay = coinDelay + 0.03f;
				coins[i].GetComponent<Coin>().delay = coinDelay;
				
				coins[i].GetComponent<Coin>().time = time;
				
				coins[i].GetComponent<Coin>().moveToObject = moveToObject;
				
				coins[i].transform.position = transform.position;
			}
			else
			{
				coins[i].SetActive(false);
			}
		}
	}
	
	IEnumerator c_ManualStart()
	{
		yield return new WaitForSecondsRealtime(delay);
		
		foreach (GameObject item in coins)
		{
			if (item.activeSelf)
			{
				item.GetComponent<Coin>().MoveToPosition();
			}
		}
		
		// 1 to 4 coins play candy_1, 5 to 9 play candy_2 and exactly 10 play candy_3, while zero
		// or more than 10 play nothing.
		if (countOfCoins < 5 && countOfCoins != 0)
		{
			SoundManager.instance.PlayFX("candy_1", SoundManager.SoundFXChannel.First, false);
		}
		else if (countOfCoins >= 5 && countOfCoins < 10)
		{
			SoundManager.instance.PlayFX("candy_2", SoundManager.SoundFXChannel.First, false);
		}
		else if (countOfCoins == 10)
		{
			SoundManager.instance.PlayFX("candy_3", SoundManager.SoundFXChannel.First, false);
		}
	}
	
	public void ManualStart()
	{
		StartCoroutine("c_ManualStart");
	}
	
	public void Destroy()
	{
		StopCoroutine("c_ManualStart");
		
		foreach (GameObject item in coins)
		{
			if (item.activeSelf)
			{
				item.GetComponent<Coin>().Destroy();
			}
		}
		
		iTween.Stop();
	}
	
	void Update()
	{
	}
}
