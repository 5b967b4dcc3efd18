/*
 * Sets the lose or win flag on the Universe singleton, and does nothing when no Universe instance
 * exists.
 */
using UnityEngine;

public class CheckStates : MonoBehaviour
{
    public void DoLose()
    {
        if(Universe.instance != null)
        {
            Universe.instance.isLose = true;
        }
    }

    public void DoWin()
    {
        if(Universe.instance != null)
        {
            Universe.instance.isWin = true;
        }
    }
}
