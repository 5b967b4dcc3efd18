/*
 * Component holding two public flags, toRemove (initially false) and pause.
 */
using UnityEngine;

public class SoundCell : MonoBehaviour {

    public bool toRemove = false;
    public bool pause;

   
}
