/*
 * Handles Jenny's physics reactions. Collisions store the hat, bounce her off spikes and attach
 * her to an elevator. Each frame Update checks for the win pose, drives her along any attached
 * elevator and refreshes whether she touches the hat. Spikes and the DeadLine set her animator to
 * state -1 and raise Universe.isDoings; hat, spike and DeadLine contacts are ignored while
 * Universe.isAlarmy is set.
 */
using UnityEngine;

public class Jenny : MonoBehaviour
{
    public Animator animator;
    private Rigidbody2D rb;
    [HideInInspector]
    public bool isTeleporting;

    bool collHat = false;
    GameObject hat;

    bool spiked;

    bool move;
    Elevator elevator;

    public bool startJump;

    void Awake()
    {
        rb = this.gameObject.GetComponent<Rigidbody2D>();
    }

    void OnValidate()
    {
        

    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Only an object named exactly "hat" is stored, and the reference stays after contact
        // ends; Update checks each frame whether she still touches it.
        if (coll.gameObject.name == "hat" && !Universe.instance.isAlarmy)
        {
            hat = coll.gameObject;
        }

        if (coll.gameObject.GetComponent<Spike>() && !Universe.instance.isAlarmy)
        {
            Universe.instance.isDoings = true;
            // Velocity is cleared first so the bounce does not depend on the impact speed. With
            // angle 0, sin gives x = 0 and cos gives y = 25, so the force is straight up at her
            // own position.
            rb.velocity = Vector2.zero;
            float angle = -0f;
            float y = 25f * Mathf.Cos(angle);
            float x = 25f * Mathf.Sin(angle);
            rb.AddForceAtPosition(new Vector2(x, y), rb.gameObject.transform.position);
            animator.SetInteger("state", -1);

            // The spiked flag adds the "spiked" count event only once, however many times she hits
            // spikes.
            if (!spiked)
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
            // Leaving the elevator stops Update from overwriting her velocity.
            move = false;
            elevator = null;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "DeadLine" && !Universe.instance.isAlarmy)
        {
            animator.SetInteger("state", -1);
            Universe.instance.isDoings = true;
        }
    }

    void CheckWin()
    {
        if (collHat)
        {
            // The absolute rotation is rounded and taken mod 90, so the result lies between 0 and
            // 89. For example, -181.4 becomes 181 and then 1, which falls in the 0 to 2 band.
            double angle = System.Math.Round(System.Math.Abs(rb.rotation)) % 90;
            float tolerance = 0.01f;
            // A win needs hat contact, both velocity components within 0.01, and a
            // near-right-angle pose. She is then set upright, startJump is set, and state 3 plays
            // on her and on the hat if the hat is active.
            if (System.Math.Abs(rb.velocity.x) <= tolerance)
            {
                if (System.Math.Abs(rb.velocity.y) <= tolerance)
                {
                    if ((angle >= 88 && angle <= 92) || (angle >= 358 && angle <= 362) || (angle >= 0 && angle <= 2) || (angle >= 178 && angle <= 182) || (angle >= 268 && angle <= 272))
                    {
                        rb.rotation = 0;
                        startJump = true;
                        animator.SetInteger("state", 3);
                        if (hat.activeSelf)
                        {
                            hat.GetComponent<Animator>().SetInteger("state", 3);
                        }
                    }
                }
            }
        }
        else
        {
            // If hat contact is lost after the win jump has started, afterWin is set on the
            // animator.
            if (startJump)
            {
                animator.SetBool("afterWin", true);
            }
        }
    }

    public void MakeJennyLaugh()
    {
        // Clearing startJump stops CheckWin from setting afterWin when hat contact later ends.
        startJump = false;
        animator.SetInteger("state", 4);
    }

    void OnMouseDown()
    {
    }

    void Update()
    {
        CheckWin();

        if(move)
        {
            // Her velocity is replaced every frame, which drops any vertical speed. With speed 2
            // it becomes (-2, 0) when isLeft is true and (2, 0) otherwise.
            if(elevator.isLeft)
            {
                rb.velocity = new Vector2(-1 * elevator.speed, 0);
            }
            else
            {
                rb.velocity = new Vector2(1 * elevator.speed, 0);
            }
        }

        // hat is set only after a hat collision, so collHat stays false until then.
        if (hat != null)
        {
            if (this.gameObject.GetComponent<Collider2D>().IsTouching(hat.GetComponent<Collider2D>()))
            {
                collHat = true;
            }
            else
            {
                collHat = false;
            }
        }
    }
}
