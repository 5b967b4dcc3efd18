/*
 * A pressure button that opens and closes matching doors. In Awake it collects every DoorPhysic in
 * the scene with the same color. It then counts the colliders inside its trigger. Each frame
 * Update sets its own animator and those doors to state 1 while anything is on it, and to state 0
 * once it is empty. The pressed flag limits the door and sound calls to the frame where the state
 * changes, not every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonPhysic : MonoBehaviour
{
    private Animator ani;

    public enum BColor
    {
        Red,
        Blue,
        Green
    }

    public BColor colorButton;

    /// <summary>
    /// Number of colliders inside the trigger right now; the button stays down while this is above
    /// zero, so it is released only after every object has left.
    /// </summary>
    int countOfObjects;
    bool pressed;

    List<DoorPhysic> doors = new List<DoorPhysic>();

    void Awake()
    {
        ani = this.gameObject.GetComponent<Animator>();

        // Doors are gathered only once here, so the list holds just the doors found when Awake
        // runs.
        foreach(DoorPhysic door in FindObjectsOfType<DoorPhysic>())
        {
            if(door.colorDoor == colorButton)
            {
                doors.Add(door);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        countOfObjects += 1;
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        countOfObjects -= 1;
    }

    void Update()
    {
        if(countOfObjects > 0)
        {
            if(!pressed)
            {
                // The sound plays only when the animator is still at state 0, so a press while it
                // already shows state 1 is silent.
                if(ani.GetInteger("state") == 0)
                {
                    SoundManager.instance.PlayFX("elevator", SoundManager.SoundFXChannel.Second);
                }
                
                ani.SetInteger("state", 1);
                foreach (DoorPhysic door in doors)
                {
                    door.ChangeState(true);
                }
            }
            pressed = true;
        }
        else
        {
            if (pressed)
            {
                if (ani.GetInteger("state") == 1)
                {
                    SoundManager.instance.PlayFX("elevator", SoundManager.SoundFXChannel.Second);
                }

                ani.SetInteger("state", 0);
                foreach (DoorPhysic door in doors)
                {
                    door.ChangeState(false);
                }
            }
            pressed = false;
        }
    }

}
