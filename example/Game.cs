// The host's helpers: start the game, find objects, deliver clicks, toggles, keys and drags, run frames, and
// render the screen as text. The console (Program) and the tests use these same calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
	public const float Delta = 1f / 30f;

	/// <summary>The folder holding Assets/ and data.xls.</summary>
	public static string RepoRoot { get; private set; }

	/// <summary>
	/// Starts afresh: the stand-in and the game's plain singletons reset, the data and save folders set,
	/// the scenes and prefabs registered, and the intro scene loaded.
	/// </summary>
	public static void Setup(string saveDir)
	{
		UnityHost.Reset();
		foreach (Type t in typeof(Entity).Assembly.GetTypes())
			for (Type b = t.BaseType; null != b; b = b.BaseType)
				if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(XcSingleton<>))
					b.GetField("m_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

		RepoRoot = FindRoot(AppContext.BaseDirectory) ?? FindRoot(Directory.GetCurrentDirectory())
			?? throw new DirectoryNotFoundException("no folder above the program or the current one holds Assets/ and data.xls");
		Application.dataPath = Path.Combine(RepoRoot, "Assets").Replace('\\', '/');
		Directory.CreateDirectory(saveDir);
		Application.persistentDataPath = saveDir.Replace('\\', '/');

		Scenes.Register();
		UnityHost.LoadScene("IntroScene");
	}

	static string FindRoot(string dir)
	{
		while (null != dir && !(Directory.Exists(Path.Combine(dir, "Assets")) && File.Exists(Path.Combine(dir, "data.xls"))))
			dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
		return dir;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !UnityHost.QuitRequested; ++i)
			UnityHost.Frame(Delta);
	}

	public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / Delta - 0.001f)); }

	/// <summary>Every object of the scene and the kept ones, parents before children.</summary>
	public static IEnumerable<GameObject> All()
	{
		var stack = new Stack<Transform>(UnityHost.RootObjects.Select(g => g.transform).Reverse());
		while (stack.Count > 0)
		{
			Transform t = stack.Pop();
			yield return t.gameObject;
			for (int i = t.childCount - 1; i >= 0; --i)
				stack.Push(t.GetChild(i));
		}
	}

	public static GameObject RootOf(GameObject go)
	{
		Transform t = go.transform;
		while (null != t.parent)
			t = t.parent;
		return t.gameObject;
	}

	/// <summary>
	/// The object's path from its root; a name shared with earlier siblings gets "#2", "#3"... (the list
	/// slots are all "...(Clone)"), as Screen shows it and Find takes it.
	/// </summary>
	public static string PathOf(GameObject go)
	{
		string path = null;
		for (Transform t = go.transform; null != t; t = t.parent)
		{
			string name = t.name;
			if (null != t.parent)
			{
				int same = 1;
				for (int i = 0; t.parent.GetChild(i) != t; ++i)
					if (t.parent.GetChild(i).name == name)
						++same;
				if (1 < same)
					name += "#" + same;
			}
			path = null == path ? name : name + "/" + path;
		}
		return path;
	}

	/// <summary>
	/// The first object whose name or path end is <paramref name="name"/> ("battlelDlg/btnStart") and that
	/// has a T, active ones first; null if none.
	/// </summary>
	public static GameObject Find<T>(string name)
	{
		var found = All().Where(go => ("/" + PathOf(go)).EndsWith("/" + name))
			.Where(go => null != go.GetComponent<T>()).ToList();
		return found.FirstOrDefault(go => go.activeInHierarchy) ?? found.FirstOrDefault();
	}

	public static GameObject Find(string name) { return Find<Transform>(name); }

	public static T Get<T>(string name) where T : Component { return Find<T>(name)?.GetComponent<T>(); }

	public static string TextOf(string name) { return Get<Text>(name)?.text; }

	/// <summary>Clicks the first active button so named; false when none is active and interactable.</summary>
	public static bool Click(string name)
	{
		Button b = Get<Button>(name);
		return null != b && UnityHost.Click(b);
	}

	/// <summary>Sets a toggle (flips it when <paramref name="isOn"/> is null).</summary>
	public static bool Toggle(string name, bool? isOn = null)
	{
		Toggle t = Get<Toggle>(name);
		return null != t && UnityHost.SetToggle(t, isOn ?? !t.isOn);
	}

	/// <summary>Presses a key for one frame.</summary>
	public static void Key(KeyCode key)
	{
		UnityHost.PressKey(key);
		Frames(1);
	}

	/// <summary>Hands a drag by (dx, dy) to the named object's drag handlers.</summary>
	public static bool Drag(string name, float dx, float dy)
	{
		GameObject go = Find<IDragHandler>(name);
		if (null == go || !go.activeInHierarchy)
			return false;
		foreach (IDragHandler h in go.GetComponents<IDragHandler>())
			h.OnDrag(new PointerEventData(EventSystem.current) { delta = new Vector2(dx, dy) });
		return true;
	}

	/// <summary>Runs TableImporter and names the files it wrote under Assets/.</summary>
	public static string Import()
	{
		DateTime start = DateTime.UtcNow.AddSeconds(-1);
		TableImporter.Import();
		var sb = new StringBuilder();
		foreach (string f in Directory.GetFiles(Application.dataPath, "*", SearchOption.AllDirectories).OrderBy(f => f))
			if (File.GetLastWriteTimeUtc(f) >= start)
				sb.AppendLine($"wrote {Path.GetRelativePath(RepoRoot, f)} ({new FileInfo(f).Length} bytes)");
		return sb.Length > 0 ? sb.ToString().TrimEnd() : "nothing written";
	}

	static bool IsGame(Component c) { return c.GetType().Assembly == typeof(Entity).Assembly; }

	/// <summary>
	/// What the screen (the canvas tagged AttachUI) shows, one line per game component (its object's path,
	/// then each shown part by the path below it): name "text", button [on]/[off], toggle (x)/( ),
	/// image fill=0.50 when an image is not full, and name<> for a shown picture (an empty object a
	/// component's GameObject field holds: a marker, effect or image without art). Only active objects.
	/// </summary>
	public static string Screen()
	{
		var lines = new Dictionary<string, List<string>>();
		var order = new List<string>();
		// Pictures: the objects the components' GameObject fields hold (markers, effects, images without art).
		var pictures = new HashSet<GameObject>();
		foreach (GameObject go in All())
			foreach (Component c in go.GetComponents<MonoBehaviour>().Where(IsGame))
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.GetValue(c) is GameObject p && p != go)
						pictures.Add(p);
					else if (f.GetValue(c) is GameObject[] ps)
						pictures.UnionWith(ps.Where(x => null != x));
		foreach (GameObject go in All())
		{
			if (!go.activeInHierarchy || !RootOf(go).CompareTag("AttachUI"))
				continue;
			var parts = new List<string>();
			if (0 == go.transform.childCount && pictures.Contains(go))
				parts.Add("<>");
			Text text = go.GetComponent<Text>();
			if (null != text && 0 < text.text.Length)
				parts.Add(" \"" + text.text.Replace("\n", "\\n") + "\"");
			Button button = go.GetComponent<Button>();
			if (null != button)
				parts.Add(button.interactable ? "[on]" : "[off]");
			Toggle toggle = go.GetComponent<Toggle>();
			if (null != toggle)
				parts.Add(toggle.isOn ? "(x)" : "( )");
			Image image = go.GetComponent<Image>();
			if (null != image && image.fillAmount < 1f)
				parts.Add($" fill={image.fillAmount:0.00}");
			if (0 == parts.Count)
				continue;
			// Grouped by the nearest ancestor that carries a game component, named by the path below it.
			Transform owner = go.transform.parent;
			while (null != owner && null != owner.parent && !owner.GetComponents<Component>().Any(IsGame))
				owner = owner.parent;
			string key = null == owner ? "" : PathOf(owner.gameObject);
			if (!lines.ContainsKey(key))
			{
				lines[key] = new List<string>();
				order.Add(key);
			}
			lines[key].Add(PathOf(go).Substring(0 == key.Length ? 0 : key.Length + 1) + string.Concat(parts));
		}
		var sb = new StringBuilder("[" + UnityHost.CurrentScene + "]");
		foreach (string parent in order)
			sb.Append('\n').Append(parent).Append(": ").Append(string.Join("  ", lines[parent]));
		return sb.ToString();
	}
}
