// Stand-in of the engine (not the engine itself): the host's part (live objects, frame loop,
// messages, scene loading, prefabs) and the static services that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host: the start registers scene builders and prefabs, loads the first scene and runs frames.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>(), destroyed = new HashSet<GameObject>();
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static string nextScene;
		public static string Scene { get; private set; }
		public static bool QuitCalled;

		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>
		/// Takes a built object and its children out of the scene and keeps it under its Resources path.
		/// </summary>
		public static void AddPrefab(string path, GameObject prefab)
		{
			objects.RemoveAll(Tree(prefab).Contains);
			prefabs[path] = prefab;
		}

		/// <summary>
		/// Starts anew with the first scene, as the engine does when the program starts.
		/// </summary>
		public static void Start(string firstScene)
		{
			kept.Clear();
			destroyed.Clear();
			nextScene = null;
			QuitCalled = false;
			Load(firstScene);
		}

		/// <summary>
		/// Drops every object not kept across loads, builds the named scene, then wakes and starts its
		/// objects, so that no press comes before their Start.
		/// </summary>
		public static void Load(string scene)
		{
			objects.RemoveAll(o => !kept.Contains(o));
			Physics.overlaps.Clear();
			Scene = scene;
			Scenes[scene]();
			WakeAll();
			StartAll();
		}

		public static void Frame()
		{
			WakeAll();
			StartAll();
			Each("FixedUpdate");
			Physics.Step(Time.fixedDeltaTime);
			Each("Update");
			Each("LateUpdate");
			Time.time += Time.fixedDeltaTime;
			foreach (var go in destroyed.ToList())
			{
				go.transform.parent = null;
				objects.RemoveAll(Tree(go).Contains);
			}
			destroyed.Clear();
			if (nextScene != null)
			{
				var scene = nextScene;
				nextScene = null;
				Load(scene);
			}
		}

		internal static GameObject Instantiate(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			foreach (var go in Tree(original))
			{
				var copy = (GameObject)go.Clone();
				map[go] = copy;
				copy.components = go.components.Select(c => map[c] = c.Clone()).Cast<Component>().ToList();
			}
			foreach (var copy in map.Values)
				for (var t = copy.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(copy);
						if (v is Object o && map.ContainsKey(o))
							f.SetValue(copy, map[o]);
						if (v is List<Transform> list)
							f.SetValue(copy, list.Select(c => (Transform)map[c]).ToList());
					}
			var clone = (GameObject)map[original];
			clone.name = original.name + "(Clone)";
			objects.AddRange(Tree(clone));
			WakeAll();
			return clone;
		}

		/// <summary>
		/// Calls a method of that name, public or private, on every script of the object, disabled ones too.
		/// </summary>
		internal static bool Message(GameObject go, string method, object value)
		{
			var received = false;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				received |= Call(b, method, value);
			return received;
		}

		static bool Call(MonoBehaviour b, string method, object value)
		{
			var m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
			if (m == null)
				return false;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (Exception e)
			{
				var inner = e.InnerException ?? e;
				Debug.LogError(b.GetType().Name + "." + method + ": " + inner.GetType().Name + ": " + inner.Message);
			}
			return true;
		}

		static void WakeAll()
		{
			foreach (var b in Behaviours().Where(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		static void StartAll()
		{
			foreach (var b in Behaviours().Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Call(b, "Start", null);
			}
		}

		static void Each(string callback)
		{
			foreach (var b in Behaviours().Where(b => b.enabled && b.started))
				Call(b, callback, null);
		}

		static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		internal static IEnumerable<GameObject> Tree(GameObject go) => go.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(go);
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime => fixedDeltaTime;
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	/// <summary>
	/// The host sets the touches and the tilt that the device would report.
	/// </summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static List<Touch> touches = new List<Touch>();

		public static int touchCount => touches.Count;

		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log: " + message);

		public static void LogError(object message) => Console.WriteLine("error: " + message);
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static void LoadLevel(string name) => Engine.nextScene = name;

		public static void OpenURL(string url) => Console.WriteLine("open url: " + url);

		public static void Quit() => Engine.QuitCalled = true;
	}

	public static class Handheld
	{
		public static void Vibrate() => Console.WriteLine("vibrate");
	}

	public static class QualitySettings
	{
		static int level;
		public static int antiAliasing;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;

		public static int GetQualityLevel() => level;
	}

	public static class WWW
	{
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	/// <summary>
	/// Kept in a file in the working directory, written on every change.
	/// </summary>
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= System.IO.File.Exists(File)
			? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;

		public static string GetString(string key, string defaultValue = "") => Prefs.GetValueOrDefault(key, defaultValue);

		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			Prefs.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		public static void Save() => System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "\t" + p.Value));
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// Prefabs come from the host; text assets from Resources/&lt;path&gt;.xml beside the program.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path) => Engine.prefabs.GetValueOrDefault(path);

		public static Object Load(string path, Type type)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			return type == typeof(TextAsset) ? (File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null) : Load(path);
		}
	}
}
