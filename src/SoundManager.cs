/*
 * Keeps one persistent audio hub that plays named clips from the sounds array. Music goes through
 * a single reused source, and each effect gets its own new GameObject filed into one of three
 * channel lists. Mute state lives in the PlayerPrefs keys "music" and "sfx" and is applied as
 * exposed mixer volumes. Each frame Update flags effects whose clip has ended and applies pause
 * flags to those still playing, then destroys the flagged ones. Pause and ClearSounds act through
 * the same SoundCell flags that Update reads.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake to run; any later copy destroys itself, so other scripts reach the
	/// manager through this field.
	/// </summary>
	public static SoundManager instance = null;					
    public AudioClip[] sounds;
    public AudioMixerGroup MusicAudioMixerGroup;
    public AudioMixerGroup SoundsAudioMixerGroup;
    public AudioMixerGroup SoundFX1AudioMixerGroup;
    public AudioMixerGroup SoundFX2AudioMixerGroup;
    public AudioMixerGroup SoundFX3AudioMixerGroup;

    public bool musicMute;
    public bool sfxMute;

    GameObject musicClip;
    AudioSource musicAudioOut;
    /// <summary>
    /// Each list holds one channel's effect objects until RemoveStopedSounds destroys them.
    /// </summary>
    List<GameObject> soundClips_ch1 = new List<GameObject>();
    List<GameObject> soundClips_ch2 = new List<GameObject>();
    List<GameObject> soundClips_ch3 = new List<GameObject>();

	void Awake()
	{
		if (instance == null) {
			instance = this;
			// Keeps the manager and its channel lists alive across scene loads.
			DontDestroyOnLoad(gameObject);
            // Music plays on its own object with one AudioSource, which every PlayMusic call
            // reuses.
            musicAudioOut = new GameObject("Music").AddComponent<AudioSource>();
            musicAudioOut.gameObject.AddComponent<SoundCell>();
            musicAudioOut.outputAudioMixerGroup = MusicAudioMixerGroup;

		}else if (instance != this)
			Destroy (gameObject);
	}

    public void CheckMute()
    {
        // A stored 0, which is also what GetInt returns for a missing key, means sound on, and any
        // other value mutes. Each branch writes its value back to PlayerPrefs.
        if (PlayerPrefs.GetInt("sfx") == 0)
        {
            UnMuteSFX();
        }
        else
        {
            MuteSFX();
        }

        if (PlayerPrefs.GetInt("music") == 0)
        {
            UnMuteMusic();
        }
        else
        {
            MuteMusic();
        }
    }

    public void MuteMusic()
    {
        musicMute = true;
        PlayerPrefs.SetInt("music", 1);

        AudioMixer mixer = MusicAudioMixerGroup.audioMixer;
        // -80 dB is the bottom of the mixer's volume range and silences the group; the name must
        // match a parameter exposed on the mixer.
        mixer.SetFloat("VolumeMusic", -80);
    }

    public void UnMuteMusic()
    {
        PlayerPrefs.SetInt("music", 0);
        musicMute = false;

        AudioMixer mixer = MusicAudioMixerGroup.audioMixer;
        // 0 dB leaves the group at its authored level.
        mixer.SetFloat("VolumeMusic", 0);
    }


    public void MuteSFX()
    {
        PlayerPrefs.SetInt("sfx", 1); 
        sfxMute = true;

        // The SFX volume is an exposed parameter on the same mixer that owns the music group.
        AudioMixer mixer = MusicAudioMixerGroup.audioMixer;
        mixer.SetFloat("VolumeSFX", -80);
    }

    public void UnMuteSFX()
    {
        PlayerPrefs.SetInt("sfx", 0); 
        sfxMute = false;

        AudioMixer mixer = MusicAudioMixerGroup.audioMixer;
        mixer.SetFloat("VolumeSFX", 0);
    }

    public void PlayMusic(string music, bool loop = false)
    {
        //Stop previous music first
        musicAudioOut.Stop();

        // An unknown name leaves the music silent, because the stop above has already run.
        AudioClip snd = GetClip(music);
        if (snd != null)
        {
            musicAudioOut.loop = loop;
            musicAudioOut.clip = snd;
            musicAudioOut.Play();
        }
    }

    public void StopMusic()
    {
        musicAudioOut.Stop();
    }

    public void PlayFX(string clip, SoundFXChannel channel = SoundFXChannel.First, bool loop= false)
    {
        
            // An unknown clip name creates no object at all.
            AudioClip snd = GetClip(clip);
            if (snd != null)
            {
                GameObject Sound = new GameObject ();
                Sound.name = "sound_" + clip;
                AudioSource Source= Sound.AddComponent<AudioSource>();
                Sound.gameObject.AddComponent<SoundCell>();
                Source.loop = loop;
            if (channel == SoundFXChannel.First)
            {
                soundClips_ch1.Add(Sound);
                Source.outputAudioMixerGroup = SoundFX1AudioMixerGroup;
            }
            else if (channel == SoundFXChannel.Second)
            {
                soundClips_ch2.Add(Sound);
                // Only second-channel effects are parented to the persistent manager, so they
                // outlive a scene change; the other channels stay unparented.
                Sound.transform.parent = this.gameObject.transform;
                Source.outputAudioMixerGroup = SoundFX2AudioMixerGroup;
            }
            else if (channel == SoundFXChannel.Third)
            {
                soundClips_ch3.Add(Sound);
                Source.outputAudioMixerGroup = SoundFX3AudioMixerGroup;
            }
               
                Source.clip = snd;
            Source.Play();
            }   
    }

    public enum SoundFXChannel {First, Second, Third}
  

    public void Pause(bool value)
    {

        // Sources are not paused here, only flagged; CheckStopedSounds calls Pause on the next
        // Update. A paused source no longer plays, so resuming unpauses it here. Only sources
        // playing now are flagged, so finished ones are still collected.
        if (value)
        {
            musicAudioOut.Pause();
            foreach (GameObject go in soundClips_ch1)
            {
                if (go.GetComponent<AudioSource>().isPlaying)
                {
                    go.GetComponent<SoundCell>().pause = true;
                }
            }

            foreach (GameObject go in soundClips_ch2)
            {
                if (go.GetComponent<AudioSource>().isPlaying)
                {
                    go.GetComponent<SoundCell>().pause = true;
                }
            }
        }
        else
        {
            musicAudioOut.UnPause();
            foreach (GameObject go in soundClips_ch1)
            {
                if (go.GetComponent<SoundCell>().pause)
                {
                    go.GetComponent<SoundCell>().pause = false;
                    go.GetComponent<AudioSource>().UnPause();
                }
            }

            foreach (GameObject go in soundClips_ch2)
            {
                if (go.GetComponent<SoundCell>().pause)
                {
                    go.GetComponent<SoundCell>().pause = false;
                    go.GetComponent<AudioSource>().UnPause();
                }
            }
        }
    }

    AudioClip GetClip(string name)
    {
        // Linear search by clip name: with duplicate names the first one in the array wins, and no
        // match returns null.
        foreach (AudioClip clip in sounds)
        {
            if (clip.name == name)
                return clip;
        }
        return null;
    }

    public void StopFX(SoundFXChannel channel)
    {
        
    }

    void CheckStopedSounds(List<GameObject> soundClips)
    {
        // An unparented effect goes with the scene it was made in when that scene unloads.
        soundClips.RemoveAll(snd => snd == null);
        foreach (GameObject snd in soundClips)
        {
           
            // Objects already flagged are left for RemoveStopedSounds.
            if (!snd.GetComponent<SoundCell>().toRemove)
            {
                // A source that stopped without the pause flag has finished its clip and is marked
                // for removal. A source paused through the flag also reports not playing, but it
                // keeps its flag and survives.
                if (!snd.GetComponent<AudioSource>().isPlaying )
                {
                    if (!snd.GetComponent<SoundCell>().pause)
                    {
                        snd.GetComponent<SoundCell>().toRemove = true;
                    }
                }
                else
                {
                    // While a source still plays, its flag decides on every frame whether it is
                    // paused or resumed.
                    if (snd.GetComponent<SoundCell>().pause)
                    {
                        snd.GetComponent<AudioSource>().Pause();
                    }
                    else
                    {
                        snd.GetComponent<AudioSource>().UnPause();
                    }

                }     
            }
        }
    }

    void SetToStopSounds(List<GameObject> soundClips)
    {

        foreach (GameObject snd in soundClips)
        {
                    // Flags every entry, whether it is playing or paused.
                    snd.GetComponent<SoundCell>().toRemove = true;
        }
    }


    void RemoveStopedSounds (List<GameObject> soundClips)
    {
        for (int i = 0; i < soundClips.Count; i++)
        {
            if (soundClips[i].GetComponent<SoundCell>().toRemove)  
            {
                Destroy(soundClips[i]);
                // RemoveAt shifts later items down, so i-- revisits the same index. For example,
                // with [a flagged, b], removing a moves b to 0, and b is checked next.
                soundClips.RemoveAt(i);
                i--;
            }
        }
    }

	// Update is called once per frame
	void  Update ()
    {
        // All channels are checked before any removal, so an effect that ends is flagged and
        // destroyed in the same frame.
        CheckStopedSounds(soundClips_ch1);
        CheckStopedSounds(soundClips_ch2);
        CheckStopedSounds(soundClips_ch3);

        RemoveStopedSounds(soundClips_ch1);
        RemoveStopedSounds(soundClips_ch2);
        RemoveStopedSounds(soundClips_ch3);
        
	}

    public void ClearSounds()
    {
        // Stops and destroys the first channel's effects at once, without waiting for Update; the
        // other channels are untouched.
        SetToStopSounds(soundClips_ch1);
        RemoveStopedSounds(soundClips_ch1);
    }
}
