// Stand-in for Unity's player loop (not Unity's code): the host's entry (scenes, prefabs, frames, input) and the
// machinery behind it (messages by name, deferred Awake, destroy at end of frame, cloning for Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Runs a test session in place of Unity's player loop. Scenes and prefabs are registered as
    /// builder delegates. Frame advances time and input, awakens live objects, and sends Start and
    /// Update. It then steps coroutines and Animators, and finally applies queued destroys and any
    /// requested scene. Awake is held back while s_deferAwake is above zero, so a scene or clone is
    /// fully built before any of its scripts wakes. Reset clears all of this shared state between
    /// tests.
    /// </summary>
    public static class UnityHost
    {
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> s_prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
        static readonly List<AsyncOperation> s_sceneOps = new List<AsyncOperation>();
        static string s_pendingScene;
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<GameObject> s_pendingDestroy = new List<GameObject>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> s_keysNext = new HashSet<KeyCode>(), s_keysNow = new HashSet<KeyCode>();
        internal static int s_deferAwake, s_assetBuild;

        public static string CurrentScene { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static List<GameObject> RootObjects => s_roots.FindAll(g => g);

        public static void RegisterScene(string name, Action build) => s_scenes[name] = build;
        public static void RegisterPrefab(string path, Func<GameObject> build) { s_prefabBuilders[path] = build; s_prefabs.Remove(path); }
        internal static IEnumerable<string> PrefabPaths() => new List<string>(s_prefabBuilders.Keys);
        internal static GameObject GetPrefab(string path)
        {
            if (s_prefabs.TryGetValue(path, out var go)) return go;
            if (!s_prefabBuilders.TryGetValue(path, out var build)) return null;
            s_assetBuild++;
            try { go = build(); } finally { s_assetBuild--; }
            return s_prefabs[path] = go;
        }

        // Builds the scene now: roots not kept by DontDestroyOnLoad go, then the new objects awaken in hierarchy order.
        public static void LoadScene(string name)
        {
            if (!s_scenes.TryGetValue(name, out var build)) { Console.WriteLine($"Scene '{name}' is not registered; the current scene stays."); return; }
            foreach (var go in s_roots.ToArray()) if (!go.m_keep) DestroyNow(go);
            CurrentScene = name;
            s_deferAwake++;
            try { build(); } finally { s_deferAwake--; }
            if (s_deferAwake == 0) foreach (var go in s_roots.ToArray()) AwakeTree(go);
        }
        internal static AsyncOperation RequestScene(string name)
        {
            var op = new AsyncOperation();
            s_pendingScene = name;
            s_sceneOps.Add(op);
            return op;
        }

        public static void PressKey(KeyCode key) => s_keysNext.Add(key);

        public static bool Click(Button button)
        {
            if (!button || !button.isActiveAndEnabled || !button.interactable) return false;
            try { button.onClick.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            return true;
        }
        public static bool SetToggle(Toggle toggle, bool isOn)
        {
            if (!toggle || !toggle.isActiveAndEnabled || !toggle.interactable) return false;
            try { toggle.isOn = isOn; } catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // realtimeSinceStartup moves only by the deltaTime passed to Frame in this stub,
            // unlike Unity, where it follows the wall clock.
            Time.realtimeSinceStartup += deltaTime;
            Time.frameCount++;
            s_keysNow.Clear();
            s_keysNow.UnionWith(s_keysNext);
            s_keysNext.Clear();

            foreach (var go in s_roots.ToArray()) AwakeTree(go);
            var all = new List<Component>();
            foreach (var go in s_roots.ToArray()) Walk(go, g => all.AddRange(g.m_components));
            foreach (var c in all)
                if (c is MonoBehaviour mb && !mb.m_started && Runs(mb))
                {
                    mb.m_started = true;
                    Send(mb, "Start");
                }
            foreach (var c in all) if (c is MonoBehaviour mb && mb.m_started && Runs(mb)) Send(mb, "Update");
            foreach (var co in s_coroutines.ToArray())
            {
                if (co.m_done) continue;
                if (!co.m_owner || !co.m_owner.gameObject.activeInHierarchy) co.m_done = true;
                else if (co.m_lastFrame != Time.frameCount && co.Due()) co.Run();
            }
            s_coroutines.RemoveAll(co => co.m_done);
            foreach (var c in all) if (c is Animator a && a && a.isActiveAndEnabled) a.Tick(deltaTime);

            // End of frame: destroys, then a requested scene.
            while (s_pendingDestroy.Count > 0)
            {
                var list = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            s_keysNow.Clear();
            if (s_pendingScene != null)
            {
                string name = s_pendingScene;
                var ops = s_sceneOps.ToArray();
                s_pendingScene = null;
                s_sceneOps.Clear();
                LoadScene(name);
                foreach (var op in ops) op.isDone = true;
            }
        }

        /// <summary>Exceptions the game's scripts threw (logged as Unity logs them), for the tests to check.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void Reset()
        {
            foreach (var go in s_roots.ToArray()) DestroyNow(go);
            foreach (var go in s_prefabs.Values) if (go is not null) MarkDestroyed(go);
            s_roots.Clear(); s_scenes.Clear(); s_prefabBuilders.Clear(); s_prefabs.Clear(); s_pendingDestroy.Clear();
            s_coroutines.Clear(); s_sceneOps.Clear(); s_keysNext.Clear(); s_keysNow.Clear();
            s_pendingScene = null; CurrentScene = null; QuitRequested = false;
            s_deferAwake = 0; s_assetBuild = 0;
            Time.deltaTime = 0; Time.realtimeSinceStartup = 0; Time.frameCount = 0;
            Application.OpenedURLs.Clear(); Exceptions.Clear();
            Advertisement.Reset();
            Social.Reset();
            Analytics.Analytics.Events.Clear();
        }

        // ---- machinery ----

        static bool Runs(MonoBehaviour mb) => mb && mb.m_awoken && mb.m_enabled && mb.m_gameObject.activeInHierarchy;

        internal static void Walk(GameObject go, Action<GameObject> visit)
        {
            visit(go);
            foreach (var t in go.transform.m_children.ToArray()) Walk(t.m_gameObject, visit);
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        // Calls a message by name: the most derived declaration, private or public, without parameters.
        internal static void Send(MonoBehaviour mb, string message)
        {
            Type type = mb.GetType();
            if (!s_methods.TryGetValue((type, message), out var m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                s_methods[(type, message)] = m;
            }
            if (m == null) return;
            // The returned value is dropped, so an IEnumerator Start never runs as a coroutine
            // here, unlike Unity, which starts one for it.
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void AwakeOne(MonoBehaviour mb)
        {
            if (mb.m_awoken) return;
            mb.m_awoken = true;
            Send(mb, "Awake");
        }
        internal static void AwakeIfLive(GameObject go)
        {
            if (s_deferAwake == 0 && !go.m_asset && go.activeInHierarchy) AwakeTree(go);
        }
        static void AwakeTree(GameObject go)
        {
            if (go.m_asset || !go.activeInHierarchy) return;
            foreach (var c in go.m_components.ToArray()) if (c is MonoBehaviour mb && mb && go.activeInHierarchy) AwakeOne(mb);
            foreach (var t in go.transform.m_children.ToArray()) AwakeTree(t.m_gameObject);
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.m_destroyed) return;
            Transform p = go.transform.m_parent;
            // No OnDisable or OnDestroy message reaches the destroyed scripts in this stub, unlike
            // Unity, which sends them; this also holds for roots cleared by LoadScene and Reset.
            MarkDestroyed(go);
            if (p is null) RemoveRef(s_roots, go); else RemoveRef(p.m_children, go.transform);
        }
        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            foreach (var c in go.m_components) c.m_destroyed = true;
            foreach (var t in go.transform.m_children) MarkDestroyed(t.m_gameObject);
        }

        // Instantiate: clones the hierarchy, copies every component's fields with references into the
        // original hierarchy remapped to the clone, then awakens the clone (unless a build is under way).
        internal static GameObject Clone(GameObject src)
        {
            if (!src) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            s_deferAwake++;
            try
            {
                root = CloneTree(src, null, map);
                root.m_name = src.m_name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            }
            finally { s_deferAwake--; }
            AwakeIfLive(root);
            return root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.m_name) { tag = src.tag, m_activeSelf = src.m_activeSelf };
            Transform st = src.transform, t = go.transform;
            t.m_localPosition = st.m_localPosition; t.m_localRotation = st.m_localRotation; t.m_localScale = st.m_localScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
            if (parent is not null) t.SetParent(parent, false);
            map[src] = go;
            map[st] = t;
            for (int i = 1; i < src.m_components.Count; i++)
            {
                var c = (Component)Activator.CreateInstance(src.m_components[i].GetType(), true);
                go.AddRaw(c);
                map[src.m_components[i]] = c;
            }
            foreach (var child in st.m_children) CloneTree(child.m_gameObject, t, map);
            return go;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (s_fields.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var fi in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!fi.IsNotSerialized) list.Add(fi);
            return s_fields[type] = list.ToArray();
        }

        static readonly object s_keep = new object();
        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
        {
            foreach (var f in Fields(from.GetType()))
            {
                object v = CopyValue(f.GetValue(from), map, depth);
                if (!ReferenceEquals(v, s_keep)) f.SetValue(to, v);
            }
        }

        // Unity objects inside the hierarchy are remapped; arrays and lists are new; [Serializable] classes are copied
        // member by member; other classes keep the clone's own value.
        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v is null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type type = v.GetType();
            if (type.IsValueType || v is string || depth > 10) return v;
            if (v is Array a)
            {
                var n = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Element(a.GetValue(i), map, depth), i);
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) n.Add(Element(e, map, depth));
                return n;
            }
            if (!type.IsSerializable) return s_keep;
            object copy = s_memberwise.Invoke(v, null);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
        static object Element(object e, Dictionary<object, object> map, int depth)
        {
            object v = CopyValue(e, map, depth + 1);
            return ReferenceEquals(v, s_keep) ? e : v;
        }
        static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    }
}
