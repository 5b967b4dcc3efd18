/*
 * Has only empty Start and Update methods, so attaching it adds no behavior.
 */
using UnityEngine;

public class CartoonJunior : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
