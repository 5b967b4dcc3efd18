/*
 * Whenever enabled, hides itself if Progress marks its stage and level as open (stage 5, level 2
 * by default), and otherwise stays visible.
 */
using UnityEngine;

public class PlateNew : MonoBehaviour
{
    public int stage = 5;
    public int level = 2;

    private void OnEnable ()
    {
        if (Progress.LoadLevel(this.stage, this.level, "open") == 1)
            this.gameObject.SetActive (false);
        else
            this.gameObject.SetActive (true);
    }

    private void Update ()
    {
        
    }
}
