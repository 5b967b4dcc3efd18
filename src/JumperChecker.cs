/*
 * Launches its object off a monster tagged jumper. Contact is recorded on collision and rechecked
 * each frame with IsTouching. While the two touch, DoJump plays the monster's jump animation and
 * pushes this object along the monster's up direction.
 */
using UnityEngine;
using System.Collections;

public class JumperChecker : MonoBehaviour {

	public int powerOfJump = 55;
	private bool collJumper;
	private GameObject jumper;
	private Rigidbody2D rb;
	private bool jumped;

	void Awake()
	{
		rb = gameObject.GetComponent<Rigidbody2D>();
	}

	void CheckJumper()
	{
		if(collJumper)
		{
			DoJump ();
		}
	}

	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.tag == "jumper")
		{
			jumper = coll.gameObject;
		}
	}

	void DoJump()
	{
		if(!jumped)
		{
			// The 0.1 s jumped window keeps continuous contact from firing a jump on every frame.
			StartCoroutine(Jumped());
			jumper.GetComponent<Monster>().DoJump();
			rb.velocity = Vector2.zero;

			// The force turns with the jumper's rotation: with powerOfJump 55, rotation 0 gives
			// force (0, 55) and rotation 90 gives (-55, 0).
			float rad = (-Mathf.PI/180) * jumper.GetComponent<Rigidbody2D>().rotation;
			float forceY = (powerOfJump * Mathf.Cos(rad));
			float forceX = (powerOfJump * Mathf.Sin(rad));
			rb.AddForceAtPosition(new Vector2(forceX ,forceY), gameObject.transform.position);
		}
	}

	IEnumerator Jumped()
	{
		jumped = true;
		yield return new WaitForSeconds(0.1f);
		jumped = false;
	}


	void Update () {

		if(jumper != null)
		{
			if (gameObject.GetComponent<Collider2D> ().IsTouching (jumper.GetComponent<Collider2D> ())) {
				collJumper = true;
			} else {
				collJumper = false;
			}
		}

		CheckJumper();
	}
}
