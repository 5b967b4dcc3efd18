/*
 * Decorative tappable stone. It picks a random animator state from 0 to 6 on Awake, picks again on
 * enable when no Universe exists, and plays a tap sound when tapping is allowed.
 */
using UnityEngine;

public class Stone : MonoBehaviour 
{
	public Animator animator;
	[Range(0, 7)]
	public int colour;

	void Awake () 
	{
        animator.SetInteger ("state", Random.Range(0, 7));
	}

    void OnEnable()
    {
        if(Universe.instance == null)
        {
            animator.SetInteger("state", Random.Range(0, 7));
        }
    }

	void OnValidate()
	{
	}

	void OnMouseDown()
	{
		if(Universe.instance != null && Universe.instance.canTap)
		{
			SoundManager.instance.PlayFX ("tapByOther", SoundManager.SoundFXChannel.First, false);
		}
	}
}
