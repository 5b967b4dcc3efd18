// Stand-in for Unity's Animator: int/bool parameters, and a controller (standing in for the
// controller asset) that maps a parameter value to a clip whose AnimationEvents are sent to the
// Animator's GameObject as the clip plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
        public void AddEvent(AnimationEvent evt) { events = events.Concat(new[] { evt }).OrderBy(e => e.time).ToArray(); }
    }

    public class RuntimeAnimatorController : Object
    {
        internal readonly List<(string parameter, int value, AnimationClip clip)> states = new List<(string, int, AnimationClip)>();

        /// <summary>Stand-in-only: the clip that plays while the parameter has this value.</summary>
        public void AddState(string parameter, int value, AnimationClip clip) { states.Add((parameter, value, clip)); }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimatorUpdateMode updateMode;
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        AnimationClip playing;
        float clipTime;
        int nextEvent;

        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }

        bool playable { get { return enabled && gameObject.activeInHierarchy; } }

        public void SetInteger(string name, int value)
        {
            if (!playable) return;
            // The matching clip starts at once on any change, with no transition, where Unity's
            // controller can blend over a set duration.
            if (GetInteger(name) == value) return;
            ints[name] = value;
            Play(Clip(name, value));
        }

        public void SetBool(string name, bool value)
        {
            if (!playable) return;
            bools[name] = value;
        }

        public void StopPlayback() { playing = null; }

        AnimationClip Clip(string name, int value)
        {
            if (runtimeAnimatorController == null) return null;
            return runtimeAnimatorController.states.Where(s => s.parameter == name && s.value == value).Select(s => s.clip).FirstOrDefault();
        }

        void Play(AnimationClip clip)
        {
            playing = clip;
            clipTime = 0;
            nextEvent = 0;
        }

        internal override void EngineEnabled()
        {
            if (runtimeAnimatorController == null) return;
            Play(runtimeAnimatorController.states.Where(s => GetInteger(s.parameter) == s.value).Select(s => s.clip).FirstOrDefault());
        }

        internal override void EngineDisabled()
        {
            ints.Clear();
            bools.Clear();
            playing = null;
        }

        internal override void EngineUpdate()
        {
            if (playing == null) return;
            AnimationClip clip = playing;
            clipTime += updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            while (playing == clip && isActiveAndEnabled && nextEvent < clip.events.Length && clip.events[nextEvent].time <= clipTime)
            {
                AnimationEvent e = clip.events[nextEvent++];
                var method = gameObject.GetComponents<MonoBehaviour>().Select(m => Engine.FindMethod(m.GetType(), e.functionName)).FirstOrDefault(m => m != null);
                // Only an int, float or string argument is passed; Unity can also pass an object
                // reference or the AnimationEvent itself.
                System.Type p = method == null || method.GetParameters().Length == 0 ? null : method.GetParameters()[0].ParameterType;
                gameObject.SendMessage(e.functionName, p == typeof(int) ? e.intParameter : p == typeof(float) ? e.floatParameter : p == typeof(string) ? (object)e.stringParameter : null);
            }
            // Clips never loop: past its length, with every event sent, playback stops, where
            // Unity can loop the clip.
            if (playing == clip && clipTime >= clip.length && nextEvent >= clip.events.Length) playing = null;
        }
    }
}
