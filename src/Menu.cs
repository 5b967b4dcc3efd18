/*
 * Base for the menu screens. Show and Hide toggle the GameObject and keep onScene equal to that
 * state. Subclasses that animate override Hide and call base.Hide later from their A_Hide.
 */
using UnityEngine;

/// <summary>
/// Menu.
/// </summary>
[RequireComponent (typeof (CanvasGroup))]
public class Menu : MonoBehaviour
{
    public bool onScene;

    //==============================================================================

    public virtual void Show ()
    {
        this.onScene = true;
        this.gameObject.SetActive (true);
    }

    //==============================================================================

    /// <summary>
    /// Hide this instance.
    /// </summary>
    public virtual void Hide ()
    {
        this.onScene = false;
        this.gameObject.SetActive (false);
    }

    //==============================================================================

}
