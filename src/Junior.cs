/*
 * Drives the small character that must come to rest on the senior. It starts either flying
 * (kinematic, state 5) or falling, depending on isFly, and a tap drops a flying one, spawns a wing
 * burst and counts a pop. Collisions record the senior, react to spikes and the DeadLine trigger
 * by setting state -1 and isDoings, and attach the character to elevators. Each frame, Update runs
 * the win check, elevator carrying, the senior contact test and the tutorial display. Most of
 * these reactions are skipped while Universe.isAlarmy is set.
 */
using UnityEngine;

public class Junior : MonoBehaviour {

	public Animator animator;
	public GameObject burstWings_fx;
	public bool isFly;
	private Rigidbody2D rb;

	[HideInInspector] public bool isTeleporting;

	public GameObject tutorial;

	public int tutorialQue;
	private bool tutorialShown;

	private bool collSenior;
	private bool spiked;

	private GameObject senior;

	private bool move;
	private Elevator elevator;

	private bool fall;

	void Awake () 
	{
		rb = gameObject.GetComponent<Rigidbody2D>();

		if(isFly)
		{
			animator.SetInteger ("state", 5);
			rb.isKinematic = true;
		}else
		{
			animator.SetInteger ("state", 0);
			rb.isKinematic = false;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
        if (coll.gameObject.name == "senior" && !Universe.instance.isAlarmy)
		{
			// The collider named senior is a child; its parent holds the Senior component that
			// Update's contact test and CheckWin use.
			senior = coll.gameObject.transform.parent.gameObject;
		}

		if(coll.gameObject.GetComponent<Spike>() && !Universe.instance.isAlarmy)
		{
			Universe.instance.isDoings = true;
			rb.velocity = Vector2.zero;
			
			// The angle is fixed at 0, so the push is always (0, 25), straight up.
			float rad = (-Mathf.PI/180) * 0;
			float forceY = (25 * Mathf.Cos(rad));
			float forceX = (25 * Mathf.Sin(rad));
			rb.AddForceAtPosition(new Vector2(forceX ,forceY), gameObject.transform.position);

			animator.SetInteger ("state", -1);

			// spiked makes the spiked count be added only once for this object, even if it hits
			// spikes again.
			if(!spiked)
			{
				spiked = true;
                CountSystem.instance.add(new CountObject("spiked"));
			}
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

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.name == "DeadLine" && !Universe.instance.isAlarmy)
		{
			animator.SetInteger ("state", -1);
			Universe.instance.isDoings = true;

			if(!fall)
			{
                fall = true;
				if(GameManager.instance != null)
				{
                    CountSystem.instance.add(new CountObject("junior_dropdown"));
				}
			}
		}
	}

	void CheckWin()
	{
		if(collSenior && !Universe.instance.isAlarmy)
		{
			// Rotation is folded by abs, round and mod 90. For example, -181.4 gives 181 % 90 = 1,
			// which passes. A win also needs both velocity components to be within 0.01.
			double angle = System.Math.Round (System.Math.Abs (rb.rotation)) % 90;
			float speed = 0.01f;

            if (System.Math.Abs(rb.velocity.x) <= speed)
            {
                if (System.Math.Abs(rb.velocity.y) <= speed)
                {
                    if (angle >= 88 && angle <= 92 || (angle >= 0 && angle <= 2 || ((angle >= 358 && angle <=362) || ((angle >= 178 && angle <= 182)) || ((angle >= 268 && angle <= 272)))))
                    {
			            Universe.instance.preWin = true;
			            rb.rotation = 0;

                        animator.SetInteger("state", 3);

			            rb.isKinematic = true;
			            senior.GetComponent<Senior> ().Win ();
			            Universe.instance.isDoings = true;
                    }
                }
            } 
		}
	}

	void OnMouseDown()
	{
		if(Universe.instance != null && Universe.instance.canTap && isFly)
		{
			if(tutorial != null && tutorialShown)
			{
				tutorial.SetActive (false);
			}

			isFly = false;
			rb.isKinematic = false;
			animator.SetInteger ("state", 0);
			// The wing effect is spawned at Junior's position and destroyed after 2 seconds.
			GameObject fx = Instantiate (burstWings_fx);
			fx.transform.position = gameObject.transform.position;
			Destroy (fx, 2);

			if(Universe.instance != null)
			{
				Universe.instance.MakePop ();
			}
		}
	}

	void Update () {
		CheckWin ();

		if(move)
		{
			if(elevator.isLeft)
			{
				rb.velocity = new Vector2 (-1 * elevator.speed, 0);
			}else
			{
				rb.velocity = new Vector2 (1 * elevator.speed, 0);
			}
		}

		if(senior != null)
		{
			// Contact is tested against the Senior's senior child collider on every frame, so
			// collSenior drops back to false when the two part.
			if(gameObject.GetComponent<Collider2D> ().IsTouching (senior.GetComponent<Senior> ().senior.GetComponent<Collider2D> ())){
				collSenior = true;
			}else{
				collSenior = false;
			}
		}

		//Tutorial
		if(tutorial != null)
		{
			// The tutorial animates when the Universe tutorial step reaches tutorialQue, and it is
			// hidden once MakePop has moved the step past it.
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
	}
}
