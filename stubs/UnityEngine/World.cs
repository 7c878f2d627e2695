// Stand-in for the game engine's API (UnityEngine), headless: the object registry and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds the scene's GameObjects and runs one headless frame per Frame call in the engine's
    /// order: Start for newly live behaviours, then fixed steps with FixedUpdate, physics and
    /// WaitForFixedUpdate resumes, then Update, Invoke timers, plain coroutine resumes, Animation
    /// sampling, LateUpdate, OnGUI, WaitForEndOfFrame resumes, due Destroy calls and finally a
    /// queued level load. Messages are looked up by name through a per-type reflection cache and
    /// may take one argument, and an IEnumerator result starts a coroutine. Refresh sends Awake,
    /// OnEnable and OnDisable as activity changes; while BeginDefer calls are open this waits, and
    /// EndDefer replays it for the objects created meanwhile.
    /// </summary>
    internal static class World
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static bool BuildingAsset;
        internal static int Deferring;
        internal static bool InFrame;
        internal static string PendingLevel;

        sealed class Invocation
        {
            public MonoBehaviour target;
            public string name;
            public float at, repeat;
        }

        internal static void Clear()
        {
            foreach (GameObject go in Objects.ToArray())
                MarkDestroyed(go);
            Objects.Clear();
            PendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            BuildingAsset = false;
            Deferring = 0;
            InFrame = false;
            PendingLevel = null;
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Host.Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
                            list.Add(m);
                found = list.ToArray();
                methods[(type, name)] = found;
            }
            return found;
        }

        internal static object Call(MonoBehaviour target, string name, object arg, out bool found)
        {
            MethodInfo pick = null;
            foreach (MethodInfo m in Methods(target.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
                {
                    pick = m;
                    break;
                }
                if (ps.Length == 0 && pick == null)
                    pick = m;
            }
            found = pick != null;
            if (pick == null)
                return null;
            try
            {
                return pick.Invoke(target, pick.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        internal static bool Message(MonoBehaviour target, string name, object arg = null)
        {
            object r = Call(target, name, arg, out bool found);
            if (r is IEnumerator routine)
                StartCoroutine(target, routine, null);
            return found;
        }

        internal static bool SendMessage(GameObject go, string name, object arg)
        {
            bool found = false;
            if (!go.activeInHierarchy)
                return false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    found |= Message(mb, name, arg);
            return found;
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.live && !mb.destroyed)
                        list.Add(mb);
            return list;
        }

        // ---- life cycle ----

        internal static void ComponentAdded(Component c)
        {
            if (!c.gameObject.isAsset && Deferring == 0)
                Refresh(c.gameObject);
        }

        internal static void BeginDefer()
        {
            Deferring++;
        }

        internal static void EndDefer(int firstObject)
        {
            if (--Deferring > 0)
                return;
            List<GameObject> created = Objects.GetRange(firstObject, Objects.Count - firstObject);
            foreach (GameObject go in created)
                if (!go.destroyed)
                    Refresh(go);
        }

        internal static void Refresh(GameObject go)
        {
            if (go.isAsset || go.destroyed || Deferring > 0)
                return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed)
                    continue;
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Message(mb, "Awake");
                }
                bool live = go.activeInHierarchy && mb.enabled && !mb.destroyed;
                if (live && !mb.live)
                {
                    mb.live = true;
                    Message(mb, "OnEnable");
                }
                else if (!live && mb.live)
                {
                    mb.live = false;
                    Message(mb, "OnDisable");
                }
                if (!go.activeInHierarchy)
                    StopCoroutines(mb, null);
            }
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                Shutdown(go);
                go.transform.DetachSilently();
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                    return;
                if (c is MonoBehaviour mb)
                    Shutdown(mb);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
                obj.destroyed = true;
        }

        static void Shutdown(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                    Shutdown(mb);
            foreach (Transform child in go.transform.children.ToArray())
                Shutdown(child.gameObject);
        }

        static void Shutdown(MonoBehaviour mb)
        {
            if (mb.live)
            {
                mb.live = false;
                Message(mb, "OnDisable");
            }
            if (mb.awoken)
            {
                mb.awoken = false;
                Message(mb, "OnDestroy");
            }
            StopCoroutines(mb, null);
            CancelInvoke(mb, null);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            Objects.Remove(go);
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                // Unity logs this message as an error; this stub only writes it to standard output
                // and does not add it to Host.Errors.
                Console.WriteLine("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                bool more;
                try
                {
                    more = co.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    more = false;
                }
                if (co.done)
                    return;
                if (!more)
                {
                    Finish(co);
                    return;
                }
                object y = co.routine.Current;
                co.wait = y;
                co.frame = Time.frameCount;
                if (y is WaitForSeconds w)
                    co.resumeAt = Time.time + w.seconds;
                else if (y is Coroutine inner)
                {
                    if (!inner.done)
                    {
                        inner.waiters.Add(co);
                        return;
                    }
                    continue;
                }
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            foreach (Coroutine waiter in co.waiters.ToArray())
                if (!waiter.done)
                    Advance(waiter);
            co.waiters.Clear();
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner && (methodName == null || co.methodName == methodName))
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
        }

        static bool Ready(Coroutine co, Type phase)
        {
            object y = co.wait;
            if (y is WaitForFixedUpdate || y is WaitForEndOfFrame)
                return y.GetType() == phase;
            if (phase != null || y is Coroutine)
                return false;
            if (y is WaitForSeconds)
                return Time.time >= co.resumeAt;
            if (y != null)
            {
                PropertyInfo p = y.GetType().GetProperty("isDone", BindingFlags.Public | BindingFlags.Instance);
                if (p != null && p.PropertyType == typeof(bool))
                    return (bool)p.GetValue(y);
                FieldInfo f = y.GetType().GetField("isDone", BindingFlags.Public | BindingFlags.Instance);
                if (f != null && f.FieldType == typeof(bool))
                    return (bool)f.GetValue(y);
            }
            return Time.frameCount > co.frame;
        }

        static void ResumeCoroutines(Type phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !Ready(co, phase))
                    continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                Advance(co);
            }
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, name = name, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string name)
        {
            invokes.RemoveAll(i => i.target == (object)target && (name == null || i.name == name));
        }

        internal static bool IsInvoking(MonoBehaviour target, string name)
        {
            return invokes.Exists(i => i.target == (object)target && i.name == name);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                while (invokes.Contains(i) && Time.time >= i.at)
                {
                    if (i.target.destroyed)
                    {
                        invokes.Remove(i);
                        break;
                    }
                    if (i.repeat > 0f)
                        i.at += i.repeat;
                    else
                        invokes.Remove(i);
                    Message(i.target, i.name);
                }
            }
        }

        // ---- the frame ----

        static void Run(List<MonoBehaviour> list, string name)
        {
            foreach (MonoBehaviour mb in list)
                if (mb.live && !mb.destroyed && mb.started && Methods(mb.GetType(), name).Length > 0)
                    Message(mb, name);
        }

        internal static void Frame(float dt)
        {
            InFrame = true;
            Time.BeginFrame(dt);
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Live())
                if (mb.live && !mb.destroyed && !mb.started)
                {
                    mb.started = true;
                    Message(mb, "Start");
                }
            float frameDelta = Time.deltaTime;
            while (Time.timeScale > 0f && Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Run(Live(), "FixedUpdate");
                Physics.Step();
                ResumeCoroutines(typeof(WaitForFixedUpdate));
            }
            Time.deltaTime = frameDelta;
            Run(Live(), "Update");
            RunInvokes();
            ResumeCoroutines(null);
            foreach (GameObject go in Objects.ToArray())
                if (go.activeInHierarchy && !go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (c is Animation a && a.enabled)
                            a.Sample();
            Run(Live(), "LateUpdate");
            Run(Live(), "OnGUI");
            ResumeCoroutines(typeof(WaitForEndOfFrame));
            foreach (Object o in PendingDestroy.ToArray())
                if (o.destroyAt <= Time.time)
                {
                    PendingDestroy.Remove(o);
                    DestroyNow(o);
                }
            InFrame = false;
            if (PendingLevel != null)
            {
                string level = PendingLevel;
                PendingLevel = null;
                Application.LoadNow(level);
            }
        }
    }
}
