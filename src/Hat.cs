/*
 * Destroy hides the hat and spawns the breaking-effect prefab at its position, and that effect is
 * removed after one second. Clicking the hat only plays a sound, and only while Universe allows
 * taps.
 */
using UnityEngine;

public class Hat : MonoBehaviour
{
    public GameObject hat_destroing_fx;

    void Start()
    {

    }

    public void Destroy ()
    {
        this.gameObject.SetActive(false);
        GameObject hatfx = Instantiate(hat_destroing_fx);
        hatfx.transform.position = this.gameObject.transform.position;
        Destroy(hatfx, 1);
    }

    void OnMouseDown()
    {
        if(Universe.instance.canTap)
        {
            SoundManager.instance.PlayFX("tapByOther", SoundManager.SoundFXChannel.First);
        }
    }
}
