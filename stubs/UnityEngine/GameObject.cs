// Stand-in for Unity's GameObject, Component, Behaviour, MonoBehaviour and Transform (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true, m_asset, m_keep;

        public GameObject(string name)
        {
            m_name = name;
            m_asset = UnityHost.s_assetBuild > 0;
            // Every object gets a RectTransform here, where Unity gives a new GameObject a plain
            // Transform.
            AddRaw(new RectTransform());
            if (!m_asset) UnityHost.s_roots.Add(this);
        }
        internal void AddRaw(Component c) { c.m_gameObject = this; m_components.Add(c); }

        public Transform transform => (Transform)m_components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && !m_destroyed && (transform.m_parent is null || transform.m_parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            if (value) UnityHost.AwakeIfLive(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            AddRaw(c);
            if (c is MonoBehaviour mb && UnityHost.s_deferAwake == 0 && !m_asset && activeInHierarchy) UnityHost.AwakeOne(mb);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in m_components) if (c is T t) return t; return default; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in m_components) if (c is T t) l.Add(t); return l.ToArray(); }
        public T[] GetComponentsInChildren<T>()
        {
            var l = new List<T>();
            UnityHost.Walk(this, go => { if (go.activeInHierarchy) l.AddRange(go.GetComponents<T>()); });
            return l.ToArray();
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            GameObject found = null;
            foreach (var root in UnityHost.s_roots.ToArray())
                UnityHost.Walk(root, go => { if (found is null && go.activeInHierarchy && go.tag == tag) found = go; });
            return found;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;
        public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() { for (Transform t = transform; t != null; t = t.parent) { T c = t.GetComponent<T>(); if (c != null) return c; } return default; }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled { get => m_enabled; set => m_enabled = value; }
        public bool isActiveAndEnabled => m_enabled && m_gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken, m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { m_owner = this, m_routine = routine };
            UnityHost.s_coroutines.Add(c);
            c.Run();
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal object m_wait;
        internal int m_lastFrame;
        internal bool m_done;

        internal bool Due() => m_wait is not AsyncOperation op || op.isDone;

        // Runs until the next yield.
        internal void Run()
        {
            try { m_done = !m_routine.MoveNext(); }
            catch (Exception ex) { Debug.LogException(ex); m_done = true; return; }
            m_wait = m_routine.Current; m_lastFrame = Time.frameCount;
        }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        public Vector3 position
        {
            // This adds only the parents' positions and ignores their rotation and scale, whereas
            // Unity passes the local position through each parent's rotation and scale.
            get => m_parent is null ? m_localPosition : m_parent.position + m_localPosition;
            set => m_localPosition = m_parent is null ? value : value - m_parent.position;
        }
        public Quaternion rotation
        {
            get => m_parent is null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (m_parent is null) { if (!m_gameObject.m_asset) UnityHost.RemoveRef(UnityHost.s_roots, m_gameObject); }
            else UnityHost.RemoveRef(m_parent.m_children, this);
            m_parent = p;
            if (p is null) { if (!m_gameObject.m_asset) UnityHost.s_roots.Add(m_gameObject); }
            else p.m_children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            UnityHost.AwakeIfLive(m_gameObject);
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        /// <summary>
        /// The size goes straight into sizeDelta here, while Unity sets it relative to the anchors,
        /// which gives the same value only when that axis's two anchors coincide.
        /// </summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 s = sizeDelta;
            if (axis == Axis.Horizontal) s.x = size; else s.y = size;
            sizeDelta = s;
        }
    }
}
