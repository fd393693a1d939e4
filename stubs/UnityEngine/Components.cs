// A stand-in for the Unity engine, written for running this code outside the engine: components, transforms, renderers, text meshes and colliders.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject owner;

        internal void Attach(GameObject go)
        {
            owner = go;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        // A component's name is its game object's name.
        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        // The old (Unity 4) shortcuts.
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && !destroyed && gameObject.activeInHierarchy)
                {
                    Host.SendMessage(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    // Awake, OnEnable, Start, Update, OnDisable and OnDestroy are found by name (see Host).
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Runs the routine at once up to its first yield; the frame loop (Host.PlayFrame) advances it after that.
        // Returns null, as Unity does, when the game object is inactive.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        // Stops that same enumerator object only.
        public void StopCoroutine(IEnumerator routine)
        {
            Coroutine.Stop(this, routine);
        }

        public void StopAllCoroutines()
        {
            Coroutine.StopAll(this);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 local = Vector3.zero;
        private Vector3 scale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        // The product of the scales of this transform and all its parents (the stand-in has no rotation).
        public Vector3 lossyScale
        {
            get
            {
                return ReferenceEquals(parentTransform, null) ? scale : Vector3.Mul(parentTransform.lossyScale, scale);
            }
        }

        // World position: parent's position + parent's lossy scale * localPosition, component-wise.
        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(parentTransform, null))
                {
                    return local;
                }
                return parentTransform.position + Vector3.Mul(parentTransform.lossyScale, local);
            }
            set
            {
                if (ReferenceEquals(parentTransform, null))
                {
                    local = value;
                }
                else
                {
                    local = Vector3.Div(value - parentTransform.position, parentTransform.lossyScale);
                }
            }
        }

        // Setting it keeps the world position (and world scale), as Unity's parent setter does.
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (!ReferenceEquals(t.parentTransform, null))
                {
                    t = t.parentTransform;
                }
                return t;
            }
        }

        // With worldPositionStays, the world position and scale are kept; otherwise the local ones are.
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, null) || p.destroyed)
            {
                p = null;
            }
            if (ReferenceEquals(p, parentTransform))
            {
                return;
            }
            for (Transform t = p; !ReferenceEquals(t, null); t = t.parentTransform)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("A transform cannot be made a child of itself or of its own child: " + name);
                    return;
                }
            }
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            bool before = gameObject.activeInHierarchy;
            if (!ReferenceEquals(parentTransform, null))
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (!ReferenceEquals(p, null))
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                scale = ReferenceEquals(p, null) ? worldScale : Vector3.Div(worldScale, p.lossyScale);
            }
            Host.HierarchyActivityChanged(gameObject, before);
        }

        // Removes this transform from its parent's children without any other effect (used when destroying).
        internal void DetachForDestroy()
        {
            if (!ReferenceEquals(parentTransform, null))
            {
                parentTransform.children.Remove(this);
                parentTransform = null;
            }
        }

        internal List<Transform> ChildList
        {
            get { return children; }
        }
    }

    public class Material : Object
    {
        public Material()
        {
            color = Color.white;
        }

        public Color color { get; set; }
    }

    // The stand-in renderers draw nothing.
    public abstract class Renderer : Component
    {
        private Material own;

        // The renderer's own material: made on first use.
        public Material material
        {
            get
            {
                if (own == null)
                {
                    own = new Material();
                }
                return own;
            }
            set { own = value; }
        }

        // World-space bounds centred on the transform's position. With a TextMesh on the same object the size
        // is a plain guess (the stand-in has no fonts): height = lines * characterSize * lineSpacing, width =
        // longest line's characters * characterSize * 0.5, both times the transform's lossy scale.
        // Without one the size is zero.
        public Bounds bounds
        {
            get
            {
                Vector3 size = Vector3.zero;
                TextMesh tm = GetComponent<TextMesh>();
                if (tm != null)
                {
                    string text = tm.text ?? "";
                    string[] lines = text.Length == 0 ? new string[0] : text.Split('\n');
                    int longest = 0;
                    foreach (string line in lines)
                    {
                        longest = Math.Max(longest, line.Length);
                    }
                    Vector3 s = transform.lossyScale;
                    size = new Vector3(
                        longest * tm.characterSize * 0.5f * Math.Abs(s.x),
                        lines.Length * tm.characterSize * tm.lineSpacing * Math.Abs(s.y),
                        0f);
                }
                return new Bounds(transform.position, size);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; } = Vector3.zero;
    }
}
