// Stand-in for Unity's Object and small statics (not Unity's code): destroyed-is-null, Destroy, Instantiate,
// attributes, yield instructions, Debug, Time, Random, Input and the enums the scripts name.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal string m_name = "";
        internal bool m_destroyed;

        public string name
        {
            get => this is Component c && c.m_gameObject is not null ? c.m_gameObject.m_name : m_name;
            set { if (this is Component c && c.m_gameObject is not null) c.m_gameObject.m_name = value; else m_name = value; }
        }

        static bool IsNull(Object o) => o is null || o.m_destroyed;
        public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && m_destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>
        /// Only a GameObject can be passed here: a component or asset fails the cast and throws,
        /// where Unity destroys any Object.
        /// </summary>
        public static void Destroy(Object obj) { if (!IsNull(obj)) UnityHost.s_pendingDestroy.Add((GameObject)obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.m_gameObject;
            if (go is null) return;
            Transform t = go.transform;
            while (t.m_parent is not null) t = t.m_parent;
            t.gameObject.m_keep = true;
        }

        /// <summary>
        /// This likewise clones only GameObjects, while Unity also instantiates a component,
        /// returning the copy's component, or an asset.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)UnityHost.Clone((GameObject)(Object)original);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Debug
    {
        public static void LogException(Exception e) { UnityHost.Exceptions.Add(e); Console.Error.WriteLine("Exception: " + e); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        internal static int frameCount { get; set; }
    }

    public static class Random
    {
        static System.Random s_rng = new System.Random();
        public static void InitState(int seed) { s_rng = new System.Random(seed); }
        public static int Range(int min, int max) => max <= min ? min : s_rng.Next(min, max);
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => UnityHost.s_keysNow.Contains(key);
    }

    public enum KeyCode { Escape = 27 }
    public enum WrapMode { Once = 1, Loop = 2 }
    public enum SystemLanguage { Chinese, English, German, Japanese, Korean, Unknown }
}
