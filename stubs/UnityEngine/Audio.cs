// Stand-in for Unity's audio: clips are blank placeholders with a name and a length; an
// AudioSource plays one for its length on real time; the mixer keeps the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float time;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        bool playing, paused;

        public bool isPlaying { get { return playing && !paused; } }
        public void Play() { playing = clip != null; paused = false; time = 0; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }

        internal override void EngineUpdate()
        {
            if (!isPlaying) return;
            time += Time.unscaledDeltaTime;
            if (time < clip.length) return;
            if (loop) time -= clip.length;
            else playing = false;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name is accepted and kept, and GetFloat fails until one is set; Unity instead works
        /// only on exposed parameters, returning their current value.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}
