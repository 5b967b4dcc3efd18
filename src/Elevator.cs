/*
 * A clickable platform. The isLeft flag is shown on the animator as state 0 or state 1. Each click
 * flips isLeft, plays a sound and calls Universe.MakePop. Jenny reads isLeft and speed while she
 * touches it to set her velocity. An optional tutorial object starts its animation when
 * Universe.tutorialQue equals this elevator's tutorialQue, and is hidden on a click or when the
 * queue moves past it.
 */
using UnityEngine;

public class Elevator : MonoBehaviour
{
    public Animator animator;

    public GameObject tutorial;
    public int tutorialQue;
    bool tutorialShown;

    public bool isLeft = true;
    public float speed = 2;

    void Awake()
    {
        CheckElevator();
    }

    void CheckElevator ()
    {
        if(isLeft)
        {
            animator.SetInteger("state", 0);
        }
        else
        {
            animator.SetInteger("state", 1);
        }
    }

    void OnMouseDown()
    {
        // A click hides the tutorial only after it has been shown, so an early click leaves it to
        // appear later.
        if (tutorial != null && tutorialShown)
        {
            tutorial.SetActive(false);
        }
        Universe.instance.MakePop();
        SoundManager.instance.PlayFX("elevator", SoundManager.SoundFXChannel.First);
        isLeft = !isLeft;
        CheckElevator();
    }

    void Update()
    {
        if (tutorial != null)
        {
            if (tutorialQue == Universe.instance.tutorialQue && !tutorialShown)
            {
                tutorialShown = true;
                tutorial.GetComponent<Animator>().SetInteger("state", 0);
            }
            if (Universe.instance.tutorialQue > tutorialQue)
            {
                tutorial.SetActive(false);
                tutorialShown = true;
            }
        }
    }
}
