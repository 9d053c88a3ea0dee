// Stand-in for the Unity player loop, for the host only: StandIn.Run lets the game run for a
// number of seconds in frames of 0.02 s, StandIn.Reset empties the world for the tests. Also keeps
// the world (every live GameObject), coroutines, invokes, pending destroys and scene loads, and
// finds message methods by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// A frame here is always 0.02 s of real time and 0.02 times timeScale of game time, where
    /// Unity's frame length varies. Inside a frame come Start, the fixed step, Update, coroutines,
    /// invokes, pending destroys and, last, a pending scene load.
    /// </summary>
    public static class StandIn
    {
        const double Epsilon = 1e-4;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static string pendingScene;
        internal static bool quitted;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public float rate;
            public bool repeat;
        }

        public static bool Quitted
        {
            get { return quitted; }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / 0.02);
            for (int i = 0; i < frames && !quitted; i++)
            {
                Frame();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            foreach (Coroutine c in coroutines)
            {
                c.done = true;
            }
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            Physics2D.Clear();
            Time.now = 0;
            Time.realNow = 0;
            Time.timeScale = 1;
            quitted = false;
            SceneManager.Clear();
        }

        static void Frame()
        {
            Time.now += 0.02 * Time.timeScale;
            Time.realNow += 0.02;

            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }

            // One fixed step runs in every frame whose timeScale is above 0, whatever that value
            // is. Unity runs fixed steps by scaled time, so at timeScale 0.5 it runs one only
            // about every other 0.02 s frame.
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.started && Live(b))
                    {
                        Call(b, "FixedUpdate");
                    }
                }
                Physics2D.Step();
                foreach (Coroutine c in coroutines.Where(c => c.waitingOn is WaitForFixedUpdate).ToList())
                {
                    if (!c.done)
                    {
                        Step(c);
                    }
                }
            }

            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Live(b))
                {
                    Call(b, "Update");
                }
            }

            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && Ready(c))
                {
                    Step(c);
                }
            }

            foreach (Invocation inv in invokes.ToList())
            {
                if (!invokes.Contains(inv) || Time.now < inv.due - Epsilon)
                {
                    continue;
                }
                if (inv.repeat)
                {
                    inv.due += inv.rate;
                }
                else
                {
                    invokes.Remove(inv);
                }
                Call(inv.owner, inv.name);
            }

            List<Object> destroys = pendingDestroy.ToList();
            pendingDestroy.Clear();
            foreach (Object o in destroys)
            {
                DestroyNow(o);
            }

            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject go in objects.ToList())
                {
                    if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                    {
                        DestroyNow(go);
                    }
                }
                SceneManager.Loaded(scene);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is MonoBehaviour b)
                        {
                            list.Add(b);
                        }
                    }
                }
            }
            return list;
        }

        static bool Live(MonoBehaviour b)
        {
            return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
        }

        // Awake, once, for each MonoBehaviour of an object now active in the hierarchy, and below.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>
        /// Destroying here calls neither OnDisable nor OnDestroy on the removed behaviours, while
        /// Unity calls OnDestroy on each of them.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    DropOwned(c);
                }
                go.destroyed = true;
                go.transform.Attach(null);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                DropOwned(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void DropOwned(Component c)
        {
            foreach (Coroutine routine in coroutines.Where(r => r.owner == (object)c).ToList())
            {
                StopCoroutine(routine);
            }
            invokes.RemoveAll(inv => inv.owner == (object)c);
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.MetadataToken)
                    .FirstOrDefault();
            }
            methods[(type, name)] = found;
            return found;
        }

        // Calls the method of that name on the behaviour, with the value or with nothing; false
        // when it has none.
        internal static bool Call(MonoBehaviour b, string name, object value = null)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null)
            {
                return false;
            }
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type type = ps[0].ParameterType;
                object arg = value;
                if (arg is IConvertible && !type.IsInstanceOfType(arg))
                {
                    arg = Convert.ChangeType(arg, type);
                }
                else if (arg == null && type.IsValueType)
                {
                    arg = Activator.CreateInstance(type);
                }
                args = new[] { arg };
            }
            try
            {
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                // as in Unity, a script's exception is logged and the game goes on
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
            return true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutinesUnder(Transform root)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                for (Transform t = c.owner.transform; t != null; t = t.parent)
                {
                    if (t == root)
                    {
                        StopCoroutine(c);
                        break;
                    }
                }
            }
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                more = false;
            }
            if (!more || c.done)
            {
                StopCoroutine(c);
                return;
            }
            c.waitingOn = c.routine.Current;
            if (c.waitingOn is WaitForSeconds wait)
            {
                c.resumeAt = Time.now + wait.seconds;
            }
            else if (c.waitingOn is WaitForSecondsRealtime realtime)
            {
                c.resumeAt = Time.realNow + realtime.seconds;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waitingOn)
            {
                case WaitForFixedUpdate _:
                    return false;
                case WaitForSeconds _:
                    return Time.now >= c.resumeAt - Epsilon;
                case WaitForSecondsRealtime _:
                    return Time.realNow >= c.resumeAt - Epsilon;
                case Coroutine other:
                    return other.done;
                default:
                    return true;
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate, bool repeat)
        {
            invokes.Add(new Invocation { owner = owner, name = name, due = Time.now + time, rate = rate, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(inv => inv.owner == (object)owner && (name == null || inv.name == name));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return invokes.Any(inv => inv.owner == (object)owner && inv.name == name);
        }
    }
}
