// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with the lifecycle messages, SendMessage, Invoke and coroutines that Engine drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) && IsNull(b) || ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = original as GameObject;
            // Only GameObjects can be cloned here, and any other Object throws ArgumentException;
            // Unity's Instantiate also clones components and other assets.
            if (go == null) throw new ArgumentException("Only GameObjects can be instantiated here");
            return Engine.Clone(go, null) as T;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.MoveToScene(Engine.dontDestroyScene);
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjects(typeof(T)).Cast<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal SceneData sceneData;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Scene scene { get { return new Scene(sceneData); } }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            else if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent)))
                if (GetComponent(require.m_Type) == null) AddComponent(require.m_Type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            if (!Engine.Send(this, methodName, value))
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The name must match exactly, with no hierarchy path; Unity's Find also accepts paths
        /// such as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// A tag nobody defined just gives null in this stub, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal void MoveToScene(SceneData s)
        {
            sceneData = s;
            foreach (Transform child in transform) child.gameObject.MoveToScene(s);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        /// <summary>
        /// The world position adds up local positions only, ignoring parent rotation and scale,
        /// which Unity applies; for example, a child at local (1,0,0) under a parent at (2,0,0)
        /// scaled by 3 gives (3,0,0) here, not (5,0,0).
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        /// <summary>
        /// This is always world +Z whatever the rotation, whereas Unity's forward turns with the
        /// Transform.
        /// </summary>
        public Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool was = go.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                go.MoveToScene(newParent.go.sceneData);
            }
            position = world;
            if (!was && go.activeInHierarchy) Engine.Activate(go);
            else if (was && !go.activeInHierarchy) Engine.Deactivate(go);
        }

        /// <summary>
        /// This only offsets by the world position, leaving out the rotation and scale that Unity
        /// applies.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + p; }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool live;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value && go.activeInHierarchy && awoken) Engine.Enable(this);
                else if (!value && live) Engine.Disable(this);
            }
        }

        public bool isActiveAndEnabled { get { return live; } }

        // Per-frame work of the engine's own components (Animator, AudioSource, Graphic fades).
        internal virtual void EngineUpdate() { }
        internal virtual void EngineEnabled() { }
        internal virtual void EngineDisabled() { }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal bool done;
        internal object wait;
        internal float wakeTime;
        internal int wakeFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { Engine.Convert(value, m.GetParameters()[0].ParameterType) };
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(c => c.owner == this && c.routine == routine); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => c.owner == this && c.methodName == methodName); }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
    }
}
