/*
 * A collectible cookie. Awake picks its sprite by the current stage. The first touch by an object
 * named Junior or Jenny plays the collect animation, stops its movement, marks
 * Universe.cookieCollected and refreshes the game menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cookie : MonoBehaviour
{
    public Animator animator;

    public List<Sprite> cookies = new List<Sprite>();

    private bool collected;

    void Awake()
    {
        if (GameManager.instance == null)
        {
            GetComponent<SpriteRenderer>().sprite = cookies[0];
        }
        else
        {
            // currentStage counts from 1, so stage 3 uses cookies[2]; without a GameManager the
            // first sprite is used.
            GetComponent<SpriteRenderer>().sprite = cookies[GameManager.instance.currentStage - 1];
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.name == "Junior" || coll.gameObject.name == "Jenny")
        {
            // The collected flag makes the pickup happen once, even if both characters touch it.
            if(!collected)
            {
                collected = true;
                animator.SetInteger("state", 1);
                this.gameObject.GetComponent<MoveObjectByPoints>().enabled = false;

                Universe.instance.cookieCollected = true;
                // The game menu's cookie display is updated only when a GameManager exists.
                if (GameManager.instance != null)
                {
                    (MenuManager.instance.gameMenu as GameMenu).ManualUpdateCookie();
                }
                SoundManager.instance.PlayFX("cookie", SoundManager.SoundFXChannel.First);
            }
        }
    }

    void Update()
    {
        // Once Universe reports preWin, the cookie is set to state -1 and its movement is turned
        // off, and this repeats every frame.
        if(Universe.instance.preWin)
        {
            animator.SetInteger("state", -1);
            this.gameObject.GetComponent<MoveObjectByPoints>().enabled = false;
        }
    }
}
