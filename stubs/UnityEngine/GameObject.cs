// A stand-in for the Unity engine, written for running this code outside the engine: game objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // The components in the order they were added; the Transform is always the first.
        internal readonly List<Component> components = new List<Component>();

        private readonly Transform ownTransform;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Host.Register(this);
            ownTransform = new Transform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        // Active itself and every parent active.
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; !ReferenceEquals(t, null); t = t.parentTransform)
                {
                    if (!t.gameObject.active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            active = value;
            Host.HierarchyActivityChanged(this, before);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent asking for a type that is not a Component: " + componentType);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                Debug.LogError("A GameObject already has its one Transform: " + name);
                return null;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Host.RegisterBehaviour(mb);
                if (activeInHierarchy)
                {
                    Host.AwakeAndEnable(mb);
                }
            }
            return c;
        }

        // The first component assignable to T, or null.
        public T GetComponent<T>()
        {
            // Unity throws an ArgumentException when T is neither a Component type nor an
            // interface, but this stub places no check on T, so for such a type this method and
            // the two child searches below just find nothing.
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        // This object first, then its children depth-first; inactive objects are skipped.
        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject go in Host.Subtree(this, includeInactive))
            {
                T found = go.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.Subtree(this, includeInactive))
            {
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }
    }
}
