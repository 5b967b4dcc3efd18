/*
 * Holds a single public integer, countOfPop, and has no behavior of its own.
 */
using UnityEngine;

public class CountOfPops : MonoBehaviour
{
    public int countOfPop;
}
