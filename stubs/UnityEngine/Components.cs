// Stand-in for Unity's built-in components, assets, Resources, Application and SceneManager (not Unity's code).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var root in UnityHost.s_roots.ToArray())
                    foreach (var c in root.GetComponentsInChildren<Camera>())
                        if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }
        // No projection: screen space is world space offset by the camera's position.
        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position + transform.position;
    }

    public sealed class Animator : Behaviour
    {
        internal string m_state;
        internal float m_stateTime;

        /// <summary>
        /// The transition duration is ignored: the state name switches at once and its timer
        /// restarts, where Unity blends into the new state over that time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { m_state = stateName; m_stateTime = 0; }
        // True once the current state has played one second, until the next state starts.
        public bool IsInTransition(int layerIndex) => m_state != null && m_stateTime >= 1f;
        internal void Tick(float dt) { if (m_state != null) m_stateTime += dt; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        /// <summary>
        /// These three do nothing in this stub, so no sound plays, unlike Unity, which plays the
        /// clip.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public sealed class AudioClip : Object { }
    public class Texture : Object { }
    public sealed class Sprite : Object { }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public byte[] bytes => m_bytes;
        public string text => new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true).ReadToEnd();
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class Resources
    {
        static readonly string[] s_exts = { ".bytes", ".txt", ".xml" };

        // A prefab the host registered, else a file under dataPath/Resources as a TextAsset, else null.
        public static Object Load(string path)
        {
            GameObject go = UnityHost.GetPrefab(path);
            if (go is not null) return go;
            foreach (var ext in s_exts)
            {
                string file = Application.dataPath + "/Resources/" + path + ext;
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            string folder = path.TrimEnd('/');
            if (Load(folder) is T one) list.Add(one);
            foreach (var key in UnityHost.PrefabPaths())
                if (key.StartsWith(folder + "/") && Load(key) is T t) list.Add(t);
            string dir = Application.dataPath + "/Resources/" + folder;
            if (Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir))
                    if (Array.IndexOf(s_exts, Path.GetExtension(file)) >= 0 && Load(folder + "/" + Path.GetFileNameWithoutExtension(file)) is T f) list.Add(f);
            return list.ToArray();
        }
    }

    public static class Application
    {
        static string s_persistent;
        public static string dataPath { get; set; } = Directory.GetCurrentDirectory().Replace('\\', '/') + "/Assets";
        public static string persistentDataPath
        {
            get
            {
                if (s_persistent == null) { s_persistent = Path.Combine(Path.GetTempPath(), "UnityStandIn-persistent"); Directory.CreateDirectory(s_persistent); }
                return s_persistent;
            }
            set => s_persistent = value;
        }
        /// <summary>
        /// These are fixed values in this stub, while Unity reads the version and identifier from
        /// the project's player settings.
        /// </summary>
        public static string version { get; } = "1.0";
        public static string identifier { get; } = "com.DefaultCompany.Game";
        /// <summary>
        /// Only four cultures are mapped here and every other one gives English, where Unity
        /// reports the device's language or Unknown.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh": return SystemLanguage.Chinese;
                    case "de": return SystemLanguage.German;
                    default: return SystemLanguage.English;
                }
            }
        }

        // Addresses passed to OpenURL, in order (stand-in record).
        public static readonly List<string> OpenedURLs = new List<string>();
        public static void OpenURL(string url) { OpenedURLs.Add(url); Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { UnityHost.QuitRequested = true; }
        public static void LoadLevel(string name) => UnityHost.RequestScene(name);
        public static AsyncOperation LoadLevelAsync(string name) => UnityHost.RequestScene(name);
    }
}

namespace UnityEngine.SceneManagement
{
    // Holds the namespace for the scripts' using; they call nothing in it.
    public static class SceneManager { }
}
