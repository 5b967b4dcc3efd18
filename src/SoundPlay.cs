/*
 * Component that asks the shared SoundManager to play named effects on its first channel, either
 * once at Start when playOnAwake is set or on demand.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour
{
    public bool playOnAwake;
    public bool loop;
    public string soundName = string.Empty;

    // Use this for initialization
    void Start()
    {

        if (soundName != string.Empty && playOnAwake)
        {
            SoundManager.instance.PlayFX(soundName, SoundManager.SoundFXChannel.First, loop);
        }
    }

    public void PlaySound(string name = "")
    {
        // An empty argument falls back to the configured soundName, played without looping.
        if (name == string.Empty)
        {
            SoundManager.instance.PlayFX(soundName, SoundManager.SoundFXChannel.First, false);
        }
        else
        {
            SoundManager.instance.PlayFX(name, SoundManager.SoundFXChannel.First, false);
            if (name == "musicCartoon_2")
            {
                (MenuManager.instance.cartoonMenu as CartoonMenu).ShowText();
                print("Cartoon here");
            }
        }
    }

    public void PlaySoundRnd(string name)
    {
        // Random.Range with integer bounds excludes the upper one, so "step" becomes "step_1" or
        // "step_2".
        string sndName = name + "_" + UnityEngine.Random.Range(1, 3).ToString();
        SoundManager.instance.PlayFX(sndName, SoundManager.SoundFXChannel.First, false);
    }
}
