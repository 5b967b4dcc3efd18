// Stand-in for iTween: MoveTo and ValueTo run over time on the target (as a component of it) and
// send their callbacks to it with SendMessage; Stop stops them all; Hash builds a Hashtable.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine, easeOutExpo }

    bool isMove, ignoreTimeScale, startSent;
    Vector3 from, to;
    float time, duration;
    EaseType ease = EaseType.easeOutExpo;
    string onStart, onUpdate, onComplete;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>()) if (old.isMove) Destroy(old);
        Vector3 end = target.transform.position;
        // Only 'position' and 'x' set the end point here; iTween also reads keys such as 'y', 'z'
        // and 'delay', which this stub ignores.
        if (args.ContainsKey("position")) end = (Vector3)args["position"];
        if (args.ContainsKey("x")) end.x = System.Convert.ToSingle(args["x"]);
        Launch(target, args, true, target.transform.position, end);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false, new Vector3(System.Convert.ToSingle(args["from"]), 0), new Vector3(System.Convert.ToSingle(args["to"]), 0));
    }

    static void Launch(GameObject target, Hashtable args, bool move, Vector3 from, Vector3 to)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.isMove = move;
        tween.from = from;
        tween.to = to;
        tween.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        if (args.ContainsKey("easetype")) tween.ease = (EaseType)System.Enum.Parse(typeof(EaseType), args["easetype"].ToString());
        tween.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        tween.onStart = args["onstart"] as string;
        tween.onUpdate = args["onupdate"] as string;
        tween.onComplete = args["oncomplete"] as string;
    }

    public static void Stop()
    {
        foreach (iTween tween in FindObjectsOfType<iTween>()) Destroy(tween);
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case EaseType.easeInOutSine: return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
            default: return t >= 1f ? 1f : 1f - (float)System.Math.Pow(2, -10 * t);
        }
    }

    void Update()
    {
        if (!startSent)
        {
            startSent = true;
            if (onStart != null) SendMessage(onStart);
        }
        time += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float blend = duration <= 0 ? 1f : Mathf.Clamp01(time / duration);
        Vector3 value = Vector3.Lerp(from, to, Ease(blend));
        // A move sends no onupdate here, while iTween sends it every frame for any tween.
        if (isMove) transform.position = value;
        else if (onUpdate != null) SendMessage(onUpdate, value.x);
        if (blend < 1f) return;
        Destroy(this);
        if (onComplete != null) SendMessage(onComplete);
    }
}
