/*
 * In Awake it makes its sprite fully transparent by setting the alpha of its color to zero,
 * leaving the RGB channels unchanged.
 */
using UnityEngine;

public class DeadLine : MonoBehaviour
{
    void Awake()
    {
        Color color = this.gameObject.GetComponent<SpriteRenderer>().color;
        color.a = 0;
        this.gameObject.GetComponent<SpriteRenderer>().color = color;
    }

    void Update()
    {

    }
}
