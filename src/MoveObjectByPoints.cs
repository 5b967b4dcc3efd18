/*
 * Moves a Rigidbody2D through the points list in order, pausing delayInPoint seconds at each, then
 * back to its start position, and round again. FixedUpdate computes a constant-speed velocity
 * toward the current target and applies it with MovePosition. With no points it does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MoveObjectByPoints : MonoBehaviour {

	private Vector3 startPosition;
	private Vector3 heading;
	private float distance;
	private Vector3 directions;
	private Vector3 velocity;
	private Rigidbody2D rb;
	private Vector3 nextPoint;
	private int currPoint;
    private bool inPont;
    public float delayInPoint;

	public float speed = 5;

	public List<GameObject> points = new List<GameObject>();

	void Awake ()
	{
		rb = gameObject.GetComponent<Rigidbody2D>();

		startPosition = gameObject.transform.position;

		// Points are hidden. Null entries are removed, and i is stepped back so the element that
		// shifts into that slot is not skipped.
		if (points.Count > 0) {
			for(int i = 0; i < points.Count; i++)
			{
				if(points[i] != null)
				{
					points[i].gameObject.SetActive (false);
				}else
				{
					points.Remove(points[i]);
					i--;
				}
			}
		}
	}

	void UpdateVelocity()
    {
        if (inPont)
        {
            velocity = Vector3.zero;
        }else
        {
            Moving();
        }
    }

	void Moving()
    {

        if (currPoint >= 0) {

			nextPoint = points [currPoint].transform.position;
		}

		heading = nextPoint - transform.position;
        distance = heading.magnitude;
        directions = heading / distance;
        velocity = directions * speed;

        // A target within 0.1 units counts as reached.
        if (distance <= 0.1f) {

			currPoint++;

			// currPoint -1 marks the leg back to startPosition; reaching the start increments it
			// to 0 and restarts the list. With 2 points the order is 0, 1, -1 (start), 0, and so
			// on.
			if (currPoint == points.Count) {
				
				nextPoint = startPosition;
				currPoint = -1;
			}

            StartCoroutine(ChangeInPoint());
		}
    }

    IEnumerator ChangeInPoint()
    {
        inPont = true;

        yield return new WaitForSeconds(delayInPoint);

        inPont = false;
    }

	void FixedUpdate ()
	{
		if (points.Count > 0) {
			
			UpdateVelocity ();
			
			Vector2 pos = transform.position + velocity * Time.fixedDeltaTime;
			// Each step adds 0.001 to both axes of the target position.
			Vector2 pos2 = new Vector2 (pos.x + 0.001f, pos.y + 0.001f);
			rb.MovePosition (pos2);
		}
	}
		

	void Update () {

	}
}
