// Stand-in for the Unity player loop (stand-in-only): the host drives frames on a simulated clock,
// registers scene builders and loads scenes. Everything here is what the engine does behind the
// scripts: activation order, Start before the first Update, coroutines, Invoke and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> pending;
        static float fixedAccumulator;

        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<SceneData> scenes = new List<SceneData>();
        internal static readonly List<Action> sceneOperations = new List<Action>();
        internal static SceneData activeScene;
        internal static SceneData building;
        internal static SceneData dontDestroyScene = new SceneData("DontDestroyOnLoad");

        /// <summary>Registers a scene: the builder creates its objects, as a scene file would hold them.</summary>
        public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

        /// <summary>Destroys every object and forgets scenes, clock and registrations (a new player run).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            builders.Clear(); scenes.Clear(); sceneOperations.Clear();
            activeScene = null; building = null; pending = null; fixedAccumulator = 0;
            Time.Reset();
            PlayerPrefs.Save();
            PlayerPrefs.Reload();
            Physics2D.touching.Clear();
            Social.Active = new SocialPlatforms.Local();
            GooglePlayGames.PlayGamesPlatform.Instance = new GooglePlayGames.PlayGamesPlatform();
            Heyzap.HZInterstitialAd.Fetched = Heyzap.HZIncentivizedAd.Fetched = false;
        }

        /// <summary>Runs frames for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            RunSceneOperations();
            CallStarts();
            // Each frame advances exactly 1/60 s, whatever targetFrameRate holds, where Unity uses
            // the measured length of each frame.
            Time.Advance(FrameTime);
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Resume(c => c.wait is WaitForFixedUpdate);
            }
            CallStarts();
            // No LateUpdate is ever called here, unlike Unity, which calls it after Update and the
            // coroutines.
            CallAll("Update");
            foreach (Behaviour b in Live<Behaviour>()) if (b.live) b.EngineUpdate();
            // Only null, WaitForSeconds, WaitForSecondsRealtime and a finished Coroutine wake a
            // routine here; any other yielded value, such as 0 or a custom yield instruction,
            // leaves it waiting, where Unity resumes it in time.
            Resume(c => c.wait == null && c.wakeFrame <= Time.frameCount
                || c.wait is WaitForSeconds && c.wakeTime <= Time.time
                || c.wait is WaitForSecondsRealtime && c.wakeTime <= Time.realtimeSinceStartup
                || c.wait is Coroutine && ((Coroutine)c.wait).done);
            foreach (var call in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Call(call.owner, call.method);
            }
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            // Prefs changed this frame are written to disk at its end, where Unity writes them on
            // quit or an explicit Save.
            PlayerPrefs.Save();
        }

        // ---- objects and lifecycle

        /// <summary>Every live object of the loaded scenes, active or not.</summary>
        public static IEnumerable<GameObject> Objects() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            return Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).Cast<Object>()
                .Concat(typeof(GameObject) == type ? Objects().Where(g => g.activeInHierarchy) : Enumerable.Empty<Object>());
        }

        static List<T> Live<T>() where T : Behaviour
        {
            return Objects().SelectMany(g => g.components).OfType<T>().Where(b => b.live).ToList();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (building != null) go.sceneData = building;
            else
            {
                if (activeScene == null)
                {
                    activeScene = new SceneData("Untitled") { loaded = true };
                    scenes.Add(activeScene);
                }
                go.sceneData = activeScene;
            }
        }

        internal static void Added(Component c)
        {
            if (pending != null) pending.Add(c);
            else if (c.go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.live && c.go.activeInHierarchy && !c.destroyed) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.live = true;
            b.EngineEnabled();
            Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            b.live = false;
            StopCoroutines(c => c.owner == b && !b.go.activeInHierarchy);
            b.EngineDisabled();
            Call(b, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            if (pending != null) return;
            foreach (Component c in go.components.ToList())
                if (go.activeInHierarchy) Wake(c);
            foreach (Transform child in go.transform)
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                if (b.live) Disable(b);
        }

        static void CallStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                {
                    if (mb.started || !mb.live) continue;
                    mb.started = true;
                    any = true;
                    Call(mb, "Start");
                }
            }
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (mb.live && mb.started) Call(mb, method);
        }

        /// <summary>Sends a message to the scripts of every active object, as the engine does with OnApplicationPause.</summary>
        public static void SendToAll(string method, object value)
        {
            foreach (GameObject go in Objects()) if (go.activeInHierarchy) Send(go, method, value);
        }

        internal static bool Send(GameObject go, string method, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToList())
            {
                MethodInfo m = FindMethod(c.GetType(), method);
                if (m == null || !(c is MonoBehaviour)) continue;
                received = true;
                Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { Convert(value, m.GetParameters()[0].ParameterType) });
            }
            return received;
        }

        static void Call(Component c, string method)
        {
            MethodInfo m = FindMethod(c.GetType(), method);
            if (m != null && m.GetParameters().Length == 0) Invoke(c, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                    StartCoroutine(mb, routine, m.Name);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.Parse(type, value.ToString());
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // ---- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { routine = routine, owner = owner, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            c.wakeFrame = Time.frameCount + 1;
            if (c.wait is WaitForSeconds w) c.wakeTime = Time.time + w.seconds;
            if (c.wait is WaitForSecondsRealtime r) c.wakeTime = Time.realtimeSinceStartup + r.seconds;
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in coroutines.Where(ready).ToList())
                if (coroutines.Contains(c)) Step(c);
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(which).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }

        // ---- destruction and instantiation

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is Component comp)
            {
                if (comp is Behaviour b && b.live) Disable(b);
                if (comp.awoken) Call(comp, "OnDestroy");
                comp.destroyed = true;
                comp.go.components.Remove(comp);
                StopCoroutines(c => c.owner == comp);
                return;
            }
            GameObject go = (GameObject)obj;
            if (go.activeInHierarchy) Deactivate(go);
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToList())
            {
                if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
                c.destroyed = true;
                StopCoroutines(co => co.owner == c);
            }
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            List<Component> outer = pending;
            pending = outer ?? new List<Component>();
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.tag = original.tag;
            copy.active = original.active;
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component added = copy.GetComponent(c.GetType()) ?? copy.AddComponent(c.GetType());
                // Only public writable fields are copied, as they stand: private [SerializeField]
                // fields are not, and references to the original's own components keep pointing at
                // the original, where Unity's Instantiate remaps them.
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (f.DeclaringType != typeof(Object) && !f.IsInitOnly) f.SetValue(added, f.GetValue(c));
            }
            foreach (Transform child in original.transform) Clone(child.gameObject, copy.transform);
            if (outer == null)
            {
                List<Component> woken = pending;
                pending = null;
                foreach (Component c in woken) if (c.go.activeInHierarchy) Wake(c);
            }
            return copy;
        }

        // ---- scenes

        internal static void BuildScene(SceneData scene)
        {
            scenes.Add(scene);
            if (activeScene == null) activeScene = scene;
            List<Component> outer = pending;
            pending = new List<Component>();
            building = scene;
            try { builders[scene.name](); }
            finally { building = null; }
            List<Component> woken = pending;
            pending = outer;
            scene.loaded = true;
            foreach (Component c in woken) if (c.go.activeInHierarchy) Wake(c);
        }

        internal static void UnloadScene(SceneData scene)
        {
            foreach (GameObject go in Objects().Where(g => g.sceneData == scene && g.transform.parent == null)) DestroyNow(go);
            scene.loaded = false;
            scenes.Remove(scene);
            if (activeScene == scene) activeScene = scenes.FirstOrDefault();
        }

        static void RunSceneOperations()
        {
            while (sceneOperations.Count > 0)
            {
                Action op = sceneOperations[0];
                sceneOperations.RemoveAt(0);
                op();
            }
        }
    }
}
