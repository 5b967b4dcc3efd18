/*
 * Break-apart effect. On Start each listed piece gets a random torque and a push along this
 * object's forward axis. A coroutine then fades all pieces and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HatDestroing : MonoBehaviour
{
    public List<GameObject> partsOfHat = new List<GameObject>();

    void Start()
    {
        foreach(GameObject obj in partsOfHat)
        {
            // The integer overload of Random.Range excludes its upper bound, so the torque is
            // between 1 and 359.
            obj.GetComponent<Rigidbody2D>().AddTorque(Random.Range(1, 360));
            obj.GetComponent<Rigidbody2D>().AddForce(this.transform.forward*2);
        }
        StartCoroutine(CrossFadeAlpha());
    }

    IEnumerator CrossFadeAlpha()
    {
        // The loop runs 30 steps, one per fixed update, lowering alpha by 0.01 each time; a piece
        // that starts at alpha 1 ends at 0.7 when the object is deactivated.
        int i = 30;
        while(i != 0)
        {
            foreach(GameObject part in partsOfHat)
            {
                Color rendererColor = part.GetComponent<SpriteRenderer>().color;
                rendererColor.a -= 0.01f;
                part.GetComponent<SpriteRenderer>().color = rendererColor;
            }
            yield return new WaitForFixedUpdate();
            i -= 1;
        }
        gameObject.SetActive(false);
    }

    void Update()
    {

    }
}
