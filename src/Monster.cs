/*
 * Controls a tappable monster that is either ice or normal. Awake picks its box or circle
 * collider, sets animator state 5 or 0, and assigns the matching physics material. Normal monsters
 * idle through a self-restarting random animation loop until stopAnimate is set, and they burst
 * (state 3) when tapped or when they hit a spike; ice ones only play a tap sound. A tap with a
 * Universe present also calls MakePop, and JumperChecker calls DoJump to show state 2.
 */
using UnityEngine;
using System.Collections;

public class Monster : MonoBehaviour 
{
	public bool isIce;
	public Animator animator;
	public GameObject burst_fx;

	public PhysicsMaterial2D iceMaterial;
	public PhysicsMaterial2D dynamicMaterial;

	private Rigidbody2D rb;
	private BoxCollider2D bc;
	private CircleCollider2D cc;
	private bool stopAnimate;
	private bool isCircle;
	[HideInInspector]public bool isTeleporting;

	//tutorial
	public GameObject tutorial;
	public int tutorialQue;
	private bool tutorialShown;

	void Awake()
	{
		bc = gameObject.GetComponent<BoxCollider2D>();
		rb = gameObject.GetComponent<Rigidbody2D>();

		// Without a BoxCollider2D the object is assumed to carry a CircleCollider2D, and isCircle
		// routes material changes to it.
		if(bc == null)
		{
			cc = gameObject.GetComponent<CircleCollider2D>();
			isCircle = true;
		}

		CheckIce ();
		ChangeToIce ();
	}

	void Start()
	{
		if(!isIce)
		{
			StartCoroutine(ChangeStates()); //change animation states
		}
	}
		
	IEnumerator ChangeStates()
	{
		// Each cycle waits 0–4 s, shows state 1, waits 0–2 s, returns to state 0, then starts a
		// fresh copy of itself. stopAnimate only suppresses the state changes.
		yield return new WaitForSeconds(Random.Range(0.0f, 4.0f));
		if(!stopAnimate)
		{
			animator.SetInteger("state", 1);
		}

		yield return new WaitForSeconds(Random.Range(0.0f, 2.0f));
		if(!stopAnimate)
		{
			animator.SetInteger("state", 0);
		}

		StartCoroutine (ChangeStates ());
	}

	void CheckIce()
	{
		if(isIce)
		{
			animator.SetInteger ("state", 5);
		}else
		{
			animator.SetInteger ("state", 0);
		}
	}

    private bool move;
    private Elevator elevator;

	void OnCollisionEnter2D(Collision2D coll) 
	{
		// Ice monsters ignore spikes.
		if (coll.gameObject.GetComponent<Spike> () && !isIce) 
		{
            stopAnimate = true;
            StopCoroutine(ChangeStates());
            DoBurst  ();
		}

        if(coll.gameObject.GetComponent<Elevator>())
        {
            move = true;
            elevator = coll.gameObject.GetComponent<Elevator>();
        }
	}

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.GetComponent<Elevator>())
        {
            move = false;
            elevator = null;
        }
    }

	void ChangeToIce()
	{
		if(isIce) 
		{
			if(isCircle)
			{
				cc.sharedMaterial = iceMaterial;
			}else
			{
				bc.sharedMaterial = iceMaterial;
			}
		} else 
		{
			if(isCircle)
			{
				cc.sharedMaterial = dynamicMaterial;
			}else
			{
				bc.sharedMaterial = dynamicMaterial;
			}
		}
	}

	void OnMouseDown()
	{
		//tutorial
		if(tutorial != null && tutorialShown)
		{
			tutorial.SetActive (false);
		}

		if(Universe.instance != null)
		{
			if(Universe.instance.canTap)
			{
				if(!isIce)
				{
					stopAnimate = true;

					StopCoroutine(ChangeStates());

					DoBurst();

					Universe.instance.MakePop ();
				}else
				{
					SoundManager.instance.PlayFX ("tapByOther", SoundManager.SoundFXChannel.First, false);
				}
			}
		}else
		{
			// With no Universe in the scene, a tap still bursts the monster, but no pop is
			// counted.
			if(!isIce)
			{
				stopAnimate = true;
				
				StopCoroutine(ChangeStates());
				
				DoBurst();
				
			}else
			{
				SoundManager.instance.PlayFX ("tapByOther", SoundManager.SoundFXChannel.First, false);
			}
		}
	}

	public void DoJump()
	{
		stopAnimate = true;

		StopCoroutine(ChangeStates());

		animator.SetInteger ("state", 2);
	}

	void ReturnDefaultState()
	{
		
		// Clears stopAnimate so that the idle loop, if it is still running, resumes changing
		// states.
		stopAnimate = false;
		animator.SetInteger("state", 0);
	}

	void Update () 
	{
		//tutorial
		if(tutorial != null)
		{
			// The tutorial animates when Universe.tutorialQue reaches this monster's tutorialQue
			// and is hidden once the step moves past it. A Universe must exist whenever a tutorial
			// is assigned.
			if(tutorialQue == Universe.instance.tutorialQue && !tutorialShown)
			{
				tutorialShown = true;
				tutorial.GetComponent<Animator>().SetInteger ("state", 0);
			}

			if(Universe.instance.tutorialQue > tutorialQue)
			{
				tutorial.SetActive(false);
				tutorialShown = true;
			}
		}

        if (move)
        {
            // While the monster is on an elevator, its velocity is overwritten every frame with
            // the elevator's horizontal speed, which discards any vertical motion.
            if (elevator.isLeft)
            {
                rb.velocity = new Vector2(-1 * elevator.speed, 0);
            }
            else
            {
                rb.velocity = new Vector2(1 * elevator.speed, 0);
            }
        }
	}

	void DoBurst()
	{
		animator.SetInteger ("state", 3);
	}

	/// <summary>
	/// Removes the monster and leaves a burst effect at its position, which is destroyed after 2
	/// seconds.
	/// </summary>
	void DoCloud()
	{
        gameObject.SetActive(false);

		GameObject fx = Instantiate (burst_fx);
		fx.transform.position = gameObject.transform.position;

		Destroy (fx, 2);
	}

}
