// Stand-in for the Unity engine, not the engine: objects, components, behaviours, transforms,
// Instantiate/Destroy/Find, SendMessage and coroutines, as README.md describes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model for the example and the tests. Each GameObject adds itself to
    /// Engine.scene when built, and its component list starts with its Transform. Instantiate
    /// clones a hierarchy through a map from originals to copies, then copies the component fields
    /// by reflection, remapping references through that map. MonoBehaviours answer SendMessage by
    /// reflection and step their own coroutines.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>
        /// Copies the whole hierarchy and its components into the scene, active; references that
        /// point inside the copied hierarchy are remapped to the copy's own parts. The copy's audio
        /// sources that have a clip play.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(root, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (var f in t.GetFields(Engine.Members | System.Reflection.BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            copy.name = root.name + "(Clone)";
            // The copy is always made active here, whereas Unity's Instantiate keeps the
            // original's active state, so an inactive original gives an inactive clone there.
            copy.SetActive(true);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var source in map.Values.OfType<AudioSource>().Where(a => a.clip != null && a.gameObject.activeInHierarchy))
                source.Play(); // play on awake
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children.ToList())
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Material m: return new Material { color = m.color };
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++)
                        copy.SetValue(Remap(a.GetValue(i), map), i);
                    return copy;
                case ICollection c when c.GetType().IsGenericType:
                    return Activator.CreateInstance(c.GetType(), c);
                default: return value;
            }
        }

        /// <summary>Removes the object (a GameObject with its children) after t seconds of game time, at the end of that frame.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static Object FindObjectOfType(Type type) =>
            Engine.Live<Component>().FirstOrDefault(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.scene.Add(this);
        }

        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (!value && activeInHierarchy)
                Engine.StopRoutines(this);
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Calls the method on every MonoBehaviour of this object, with the value or with no
        /// argument; a method returning IEnumerator is started as a coroutine.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= b.Receive(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<Coroutine> routines = new List<Coroutine>();

        internal bool Receive(string methodName, object value)
        {
            var m = Engine.Method(GetType(), methodName);
            if (m == null)
                return false;
            if (Engine.Invoke(this, m, value) is IEnumerator routine)
                StartCoroutine(routine);
            return true;
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName, object value = null) =>
            StartCoroutine((IEnumerator)Engine.Invoke(this, Engine.Method(GetType(), methodName), value));

        public void StopAllCoroutines()
        {
            foreach (var c in routines)
                c.done = true;
            routines.Clear();
        }

        void Step(Coroutine c)
        {
            if (c.routine.MoveNext() && !c.done)
            {
                c.wait = c.routine.Current;
                c.frame = Engine.frame;
                if (c.wait is WaitForSeconds w)
                    c.until = Engine.time + w.seconds;
            }
            else
            {
                c.done = true;
                routines.Remove(c);
            }
        }

        /// <summary>Resumes, from the frame after their yield, the routines whose wait is over.</summary>
        internal void StepRoutines()
        {
            foreach (var c in routines.ToArray())
                if (!c.done && c.frame != Engine.frame && (c.wait is WaitForSeconds ? Engine.time >= c.until - 1e-6 : !(c.wait is WaitUntil u) || u.predicate()))
                    Step(c);
        }
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        /// <summary>
        /// World position here applies each parent's rotation and offset but ignores the parents'
        /// localScale, whereas Unity also scales by it. Rotation and the parent setter leave scale
        /// out in the same way.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : Quaternion.Multiply(parentTransform.rotation, localRotation);
            set => localRotation = parentTransform == null ? value : Quaternion.Multiply(Quaternion.Inverse(parentTransform.rotation), value);
        }

        public Vector3 forward => rotation * Vector3.forward;
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped; Unity's HeaderAttribute keeps it in its header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// Min and max are dropped; Unity's RangeAttribute keeps them in its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
