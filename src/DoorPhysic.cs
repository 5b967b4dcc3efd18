/*
 * A door whose animator is set to state 1 or 0 by ChangeState. ButtonPhysic buttons with the same
 * color call it when they are pressed or released.
 */
using UnityEngine;

public class DoorPhysic : MonoBehaviour
{
    private Animator ani;
    public ButtonPhysic.BColor colorDoor;

    void Awake()
    {
        ani = this.gameObject.GetComponent<Animator>();
    }

    public void ChangeState(bool state)
    {
        if(state)
        {
            ani.SetInteger("state", 1);
        }
        else
        {
            ani.SetInteger("state", 0);
        }
    }
}
