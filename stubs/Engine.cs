// Stand-in for the Unity engine, not the engine: the scene and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static int frame;
        internal static double time;
        internal static int sceneToLoad = -1;
        internal static bool quit;
        internal static Action<int> builder;

        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static List<(Collider trigger, Collider other)> touching = new List<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static List<T> Live<T>() =>
            scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>The instance method of that name taking at most one argument, public or private.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(Members | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static object Invoke(object target, MethodInfo m, object value) =>
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);

        static bool Runs(MonoBehaviour b) => !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

        static void Each(string message)
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b.started && Runs(b) && Method(b.GetType(), message) is MethodInfo m)
                    Invoke(b, m, null);
        }

        /// <summary>Start, once, for each live behaviour that has not had it, before its first Update or trigger.</summary>
        static void StartAll()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Live<MonoBehaviour>().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in fresh.Where(Runs))
                {
                    b.started = true;
                    if (Method(b.GetType(), "Start") is MethodInfo m)
                        Invoke(b, m, null);
                }
        }

        internal static void Frame()
        {
            frame++;
            // Unlike Unity, where frame time varies and FixedUpdate may run zero or several times
            // a frame, each frame here is one fixed step: deltaTime is fixedDeltaTime times
            // timeScale, and FixedUpdate runs once unless timeScale is 0.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            StartAll();
            if (Time.timeScale != 0f)
                Each("FixedUpdate");
            Each("Update");
            foreach (var b in Live<MonoBehaviour>())
                if (Runs(b))
                    b.StepRoutines();
            Each("LateUpdate");
            StartAll();
            foreach (var r in Live<Rigidbody>())
                r.transform.position += r.velocity * Time.deltaTime;
            foreach (var a in Live<NavMeshAgent>())
                a.Step();
            Triggers();
            foreach (var a in Live<Animator>())
                a.SendEvents();
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                if (d.target is GameObject g)
                    Remove(g);
                else if (d.target is Component c && c.gameObject.components.Remove(c))
                    (c as MonoBehaviour)?.StopAllCoroutines();
            }
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                Load(index);
            }
        }

        /// <summary>Trigger messages, both ways, when a trigger and another object's collider start or stop overlapping.</summary>
        static void Triggers()
        {
            var colliders = Live<Collider>();
            var now = new List<(Collider trigger, Collider other)>();
            // Unity needs a Rigidbody on one side and also reports a trigger meeting a trigger;
            // here neither holds, and only a trigger meeting a non-trigger collider on another
            // object counts.
            foreach (var t in colliders.Where(c => c.isTrigger))
                foreach (var c in colliders.Where(c => !c.isTrigger && c.gameObject != t.gameObject && c.Overlaps(t.transform.position, t.radius)))
                    now.Add((t, c));
            var before = touching;
            touching = now;
            foreach (var (t, c) in now.Where(p => !before.Contains(p)))
            {
                t.gameObject.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
                c.gameObject.SendMessage("OnTriggerEnter", t, SendMessageOptions.DontRequireReceiver);
            }
            foreach (var (t, c) in before.Where(p => !now.Contains(p) && colliders.Contains(p.trigger) && colliders.Contains(p.other)))
            {
                t.gameObject.SendMessage("OnTriggerExit", c, SendMessageOptions.DontRequireReceiver);
                c.gameObject.SendMessage("OnTriggerExit", t, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void Destroy(Object obj, float t) => destroys.Add((obj, time + t));

        internal static void StopRoutines(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>())
                b.StopAllCoroutines();
            foreach (var child in g.transform.children)
                StopRoutines(child.gameObject);
        }

        internal static void Remove(GameObject g)
        {
            StopRoutines(g);
            foreach (var child in g.transform.children.ToList())
                Remove(child.gameObject);
            g.destroyed = true;
            scene.Remove(g);
        }

        internal static void Load(int index)
        {
            foreach (var g in scene.ToList())
                Remove(g);
            destroys.Clear();
            touching.Clear();
            builder(index);
        }
    }
}
