// A stand-in for the Unity engine, written for running this code outside the engine: the frame loop that plays
// the engine's part (Host is the stand-in's own, not a Unity API), and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        // Length of the last frame, in seconds.
        public static float deltaTime { get; internal set; }
    }

    // Drives the stand-in engine: plays frames, runs the life-cycle messages and carries out Destroy.
    // All of it is global state on one thread, like the engine's main loop.
    public static class Host
    {
        // Waits count as over this close to their time, so that frame lengths
        // rounded to float (such as 0.01f) still end a wait on the frame that reaches it.
        private const double Tolerance = 1e-5;

        private const BindingFlags MessageFlags =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> pending = new List<Object>();
        private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        internal static double preciseTime;
        internal static int frameCount;

        // One frame of the given length: Start (once) then Update of every active, enabled MonoBehaviour that
        // existed when the frame began, in creation order; then the coroutines whose wait is over; then the
        // Destroys asked for, including those asked for while carrying them out.
        public static void PlayFrame(float deltaTime)
        {
            frameCount++;
            preciseTime += deltaTime;
            Time.deltaTime = deltaTime;
            MonoBehaviour[] snapshot = behaviours.ToArray();
            foreach (MonoBehaviour mb in snapshot)
            {
                if (Runs(mb) && !mb.started)
                {
                    mb.started = true;
                    IEnumerator routine = SendMessage(mb, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            foreach (MonoBehaviour mb in snapshot)
            {
                if (Runs(mb) && mb.started)
                {
                    SendMessage(mb, "Update");
                }
            }
            Coroutine.AdvanceAll();
            RunDueDestroys();
        }

        // Plays frames of `step` seconds until `seconds` have passed.
        public static void Play(float seconds, float step = 1f / 30f)
        {
            if (step <= 0f)
            {
                throw new ArgumentOutOfRangeException(nameof(step), "A frame must last more than 0 seconds.");
            }
            double played = 0;
            while (played + step * 1e-3 < seconds)
            {
                PlayFrame(step);
                played += step;
            }
        }

        // Destroys every live object at once (running OnDisable and OnDestroy), and resets the time,
        // the pending Destroys and the coroutines.
        public static void Clear()
        {
            foreach (GameObject go in LiveGameObjects())
            {
                if (!go.destroyed && ReferenceEquals(go.transform.parentTransform, null))
                {
                    DestroyNow(go);
                }
            }
            foreach (GameObject go in LiveGameObjects())
            {
                DestroyNow(go);
            }
            gameObjects.Clear();
            behaviours.Clear();
            pending.Clear();
            Coroutine.Reset();
            preciseTime = 0;
            frameCount = 0;
            Time.deltaTime = 0f;
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static bool Reached(double when)
        {
            return preciseTime + Tolerance >= when;
        }

        internal static void Register(GameObject go)
        {
            gameObjects.Add(go);
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            behaviours.Add(mb);
        }

        internal static GameObject[] LiveGameObjects()
        {
            return gameObjects.FindAll(go => !go.destroyed).ToArray();
        }

        // The object and its descendants, depth-first; without includeInactive, only those active in hierarchy.
        internal static List<GameObject> Subtree(GameObject go, bool includeInactive)
        {
            List<GameObject> result = new List<GameObject>();
            if (includeInactive || go.activeInHierarchy)
            {
                Collect(go, includeInactive, result);
            }
            return result;
        }

        private static void Collect(GameObject go, bool includeInactive, List<GameObject> result)
        {
            result.Add(go);
            foreach (Transform child in go.transform.ChildList)
            {
                if (!child.destroyed && (includeInactive || child.gameObject.activeSelf))
                {
                    Collect(child.gameObject, includeInactive, result);
                }
            }
        }

        // The object and those of its descendants whose own active flag is on (the ones whose
        // activeInHierarchy follows this object's).
        private static List<GameObject> ActiveSelfSubtree(GameObject go)
        {
            List<GameObject> result = new List<GameObject>();
            Collect(go, false, result);
            return result;
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            mb.awoken = true;
            SendMessage(mb, "Awake");
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
            {
                SendMessage(mb, "OnEnable");
            }
        }

        // Called after go's active flag or parent changed; `before` is its activeInHierarchy before that.
        internal static void HierarchyActivityChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after || go.destroyed)
            {
                return;
            }
            foreach (GameObject g in ActiveSelfSubtree(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null)
                    {
                        continue;
                    }
                    if (after)
                    {
                        if (!mb.awoken)
                        {
                            AwakeAndEnable(mb);
                        }
                        else if (mb.enabled)
                        {
                            SendMessage(mb, "OnEnable");
                        }
                    }
                    else
                    {
                        mb.StopAllCoroutines();
                        if (mb.awoken && mb.enabled)
                        {
                            SendMessage(mb, "OnDisable");
                        }
                    }
                }
            }
        }

        internal static void RequestDestroy(Object obj)
        {
            if (!Object.IsAlive(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed; destroy the game object instead: " + obj.name);
                return;
            }
            pending.Add(obj);
        }

        private static void RunDueDestroys()
        {
            while (true)
            {
                List<Object> due = new List<Object>(pending);
                pending.Clear();
                if (due.Count == 0)
                {
                    return;
                }
                foreach (Object obj in due)
                {
                    if (Object.IsAlive(obj))
                    {
                        DestroyNow(obj);
                    }
                }
            }
        }

        // Carries out a destruction: OnDisable (for enabled behaviours on active objects) and OnDestroy (for
        // behaviours whose Awake ran), then the object, and for a game object its children and all their
        // components, compare equal to null.
        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> doomed = Subtree(go, true);
                List<MonoBehaviour> scripts = new List<MonoBehaviour>();
                foreach (GameObject g in doomed)
                {
                    foreach (Component c in g.components)
                    {
                        if (c is MonoBehaviour mb && !mb.destroyed)
                        {
                            scripts.Add(mb);
                        }
                    }
                }
                foreach (MonoBehaviour mb in scripts)
                {
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        SendMessage(mb, "OnDisable");
                    }
                }
                foreach (MonoBehaviour mb in scripts)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken)
                    {
                        SendMessage(mb, "OnDestroy");
                    }
                }
                go.transform.DetachForDestroy();
                foreach (GameObject g in doomed)
                {
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                }
                gameObjects.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                if (component is Transform)
                {
                    return;
                }
                MonoBehaviour mb = component as MonoBehaviour;
                if (mb != null)
                {
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        SendMessage(mb, "OnDisable");
                    }
                    mb.StopAllCoroutines();
                    if (mb.awoken)
                    {
                        SendMessage(mb, "OnDestroy");
                    }
                    behaviours.Remove(mb);
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            obj.destroyed = true;
        }

        // Calls the parameterless method of that name, public or not, declared on the behaviour's class or the
        // nearest base class that has one; returns what it returned (null if there is none).
        internal static object SendMessage(MonoBehaviour mb, string name)
        {
            MethodInfo method = FindMessage(mb.GetType(), name);
            if (method == null)
            {
                return null;
            }
            return method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static MethodInfo FindMessage(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "|" + name;
            MethodInfo found;
            if (messages.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, MessageFlags, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            messages[key] = found;
            return found;
        }
    }
}
