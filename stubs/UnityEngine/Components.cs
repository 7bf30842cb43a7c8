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
        public float speed { get; set; } = 1;

        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float transitionDuration, int layer) => Play(stateName);
        public void Play(string stateName) { m_state = stateName; m_stateTime = 0; }
        public void Play(string stateName, int layer) => Play(stateName);
        // True once the current state has played UnityHost.AnimatorStateLength seconds, until the next state starts.
        public bool IsInTransition(int layerIndex) => m_state != null && m_stateTime >= UnityHost.AnimatorStateLength;
        internal void Tick(float dt) { if (m_state != null) m_stateTime += dt * speed; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip is not null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class AudioClip : Object { public float length { get; set; } }
    public class Texture : Object { }
    public sealed class Texture2D : Texture { }
    public sealed class Sprite : Object { }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public byte[] bytes => m_bytes;
        public string text => new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true).ReadToEnd();
        public override string ToString() => text;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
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
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.DefaultCompany.Game";
        public static SystemLanguage systemLanguage
        {
            get
            {
                string n = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                if (n == "zh") return SystemLanguage.Chinese;
                if (n == "iv" || n == "") return SystemLanguage.English;
                string eng = CultureInfo.GetCultureInfo(n).EnglishName;
                return Enum.TryParse(eng, out SystemLanguage l) ? l : SystemLanguage.English;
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
    public struct Scene { public string name { get; internal set; } }
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => UnityHost.RequestScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => UnityHost.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = UnityHost.CurrentScene };
    }
}
