/*
 * Shows or hides the hat on Awake according to isHat. Win, called by Junior on a landing, switches
 * the animator to state 3.
 */
using UnityEngine;

public class Senior 
: MonoBehaviour {

	public bool isHat;
    public Animator animator;
	public GameObject hat;

	public GameObject senior;

	void Awake () {
		CheckHat ();
	}

	private bool hasWon;

	void CheckHat()
	{
		if(isHat)
		{
			hat.SetActive(true);
		}else
		{
			hat.SetActive(false);
		}
	}

	public void Win()
	{
        animator.SetInteger("state", 3);

		if(!hasWon)
		{
			hasWon = true;
		}
	}
}
