/*
 * NextState advances the hand's animator "state" integer by one.
 */
using UnityEngine;

public class TutorialHand : MonoBehaviour {

	public Animator animator;

	void Start () {
	
	}

	public void NextState()
	{
        animator.SetInteger("state", animator.GetInteger("state") + 1);
	}
}
