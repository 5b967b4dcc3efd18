/*
 * After the first counted tap, fades every sprite in the list by lowering its alpha by 0.1 ten
 * times, 0.05 s apart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour 
{
	public List<GameObject> sprites = new List<GameObject>();

	bool done;
	int countOfSteps = 10;
	void Start () 
	{
	}
		
	void Update () 
	{

		if(!done && Universe.instance.firstTap)
		{
			done = true;
			StartCoroutine(Remove());
		}
	}

	IEnumerator Remove()
	{
		if(countOfSteps != 0)
		{
			countOfSteps--;
			foreach (GameObject sprite in sprites)
			{
				Color c = sprite.GetComponent<SpriteRenderer>().color;
				c.a -= 0.1f;
				sprite.GetComponent<SpriteRenderer>().color = c;
			}
			yield return new WaitForSeconds(0.05f);
			// Each step starts a new copy of Remove, and countOfSteps stops the chain after ten
			// steps.
			StartCoroutine(Remove());
		}
	}

    private void OnDestroy()
    {
        StopCoroutine("Remove");
    }
}
