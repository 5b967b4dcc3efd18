/*
 * Lets an object ride elevators. While it touches one, its velocity is set every frame to the
 * elevator's speed, leftward when isLeft, with vertical velocity zeroed; leaving clears this.
 * Portal reads and sets isTeleporting.
 */
using UnityEngine;

public class Monocle : MonoBehaviour {

	private Rigidbody2D rb;

	[HideInInspector]public bool isTeleporting;

	private bool move;
	private Elevator elevator;

	void Awake () {
		rb = gameObject.GetComponent<Rigidbody2D>();
	}
		

	void Update () {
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
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.GetComponent<Elevator>())
		{
			move = true;
			elevator = coll.gameObject.GetComponent<Elevator>();
		}
	}

	void OnCollisionExit2D(Collision2D coll)
	{
		if(coll.gameObject.GetComponent<Elevator>())
		{
			move = false;
			elevator = null;
		}
	}
}
