// Stand-in for Unity: the frame loop and scene loading that the host program drives,
// with Application, Time, Screen, Input and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		// The scenes, as Unity's build list, and the host's code that builds one by name.
		public static string[] sceneNames = new string[0];
		public static Action<string> buildScene;
		public static string pendingLevel;
		public static string sceneName = "";
		public static float frameStep = 0.02f;

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
		}

		// A prefab: kept out of the scene until Instantiate copies it.
		public static void MakePrefab(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			go.transform.Collect(tree);
			foreach (GameObject g in tree)
			{
				g.inScene = false;
				objects.Remove(g);
			}
		}

		static IEnumerable<MonoBehaviour> Scripts(bool enabledOnly)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb && c && (!enabledOnly || mb.enabled)) yield return mb;
				}
			}
		}

		public static void Send(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in Scripts(true).ToArray())
			{
				if (mb && mb.started) mb.Call(message, args);
			}
		}

		// One frame: input, Awake/Start of new objects, Update, coroutines, LateUpdate, OnGUI, physics, destroys, then a level load.
		public static void Step()
		{
			// Every frame lasts frameStep scaled by timeScale, 0.02 s by default, whatever real
			// time passed; Unity's deltaTime is the measured frame time.
			Time.deltaTime = frameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			foreach (MonoBehaviour mb in Scripts(false).ToArray())
			{
				if (!mb.awoken) { mb.awoken = true; mb.Call("Awake"); }
			}
			foreach (MonoBehaviour mb in Scripts(true).ToArray())
			{
				if (!mb.started && mb) { mb.started = true; mb.Call("Start"); }
			}
			MouseMessages();
			Send("Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				co.wait -= Time.deltaTime;
				if (co.wait <= 0f) Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
			Send("LateUpdate");
			GUI.labels.Clear();
			GUI.buttons.Clear();
			Send("OnGUI");
			// Physics runs once per frame, after OnGUI; in Unity the physics step comes before
			// Update.
			Physics.Step();
			EndOfFrame();
		}

		static GUIElement mouseTarget;

		static void MouseMessages()
		{
			if (Input.GetMouseButtonDown(0))
			{
				mouseTarget = null;
				foreach (GameObject go in objects.ToArray())
				{
					GUIElement e = go.GetComponent<GUIElement>();
					if (go.activeInHierarchy && e && e.enabled && e.GetScreenRect().Contains(Input.mousePosition)) mouseTarget = e;
				}
				if (mouseTarget) mouseTarget.gameObject.SendMessage("OnMouseDown");
			}
			if (Input.GetMouseButtonUp(0) && mouseTarget)
			{
				mouseTarget.gameObject.SendMessage("OnMouseUp");
				mouseTarget = null;
			}
		}

		internal static void Advance(Coroutine co)
		{
			// A coroutine ends only when its owner or its object is destroyed; unlike Unity,
			// deactivating the object does not stop it.
			if (!co.owner || !co.owner.gameObject)
			{
				co.done = true;
				return;
			}
			if (!co.routine.MoveNext())
			{
				co.done = true;
				return;
			}
			co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0f;
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> kv in timedDestroys.FindAll(kv => kv.Value <= Time.time)) destroyQueue.Add(kv.Key);
			timedDestroys.RemoveAll(kv => kv.Value <= Time.time);
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb && mb.awoken) mb.Call("OnDestroy");
					c.destroyed = true;
				}
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken) mb.Call("OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			coroutines.RemoveAll(co => !co.owner);
		}

		// Every object destroyed (OnDestroy sent), then the host builds the named scene.
		public static void LoadScene(string level)
		{
			DestroyScene();
			objects.Clear();
			coroutines.Clear();
			timedDestroys.Clear();
			Physics.contacts.Clear();
			sceneName = level;
			Application.loadedLevel = System.Array.IndexOf(sceneNames, level);
			buildScene?.Invoke(level);
		}

		public static GameObject Find(string name)
		{
			return objects.FindLast(go => go.name == name && go.activeInHierarchy) ?? objects.FindLast(go => go.name == name);
		}

		// The host quits: the scene is destroyed (OnDestroy sent), then the PlayerPrefs are written.
		public static void Quit()
		{
			DestroyScene();
			PlayerPrefs.Save();
		}

		static void DestroyScene()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null) DestroyNow(go);
			}
		}

		// A new run of the program: no objects, no time, no input, the PlayerPrefs read again.
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			timedDestroys.Clear();
			Physics.contacts.Clear();
			pendingLevel = null;
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.Clear();
			Application.platform = RuntimePlatform.LinuxPlayer;
			PlayerPrefs.loadedFrom = null;
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel;

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				// The folder comes from the PERSISTENT_DATA_PATH environment variable or a fixed
				// folder in the user's home, and it is created on each read; Unity picks a
				// per-platform location.
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".angryallies");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { Host.pendingLevel = Host.sceneNames[index]; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 480 by 320 screen; Unity reports the real window size.
		/// </summary>
		public static int width = 480;
		public static int height = 320;
	}

	public static class Input
	{
		// Set by the host for the coming frame.
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		static bool mouseWasHeld;
		static bool mouseDown;
		static bool mouseUp;
		static HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		internal static void NextFrame()
		{
			mouseDown = mouseHeld && !mouseWasHeld;
			mouseUp = !mouseHeld && mouseWasHeld;
			mouseWasHeld = mouseHeld;
			keysDown = new HashSet<KeyCode>(keysHeld.Where(k => !keysWereHeld.Contains(k)));
			keysWereHeld = new HashSet<KeyCode>(keysHeld);
		}

		internal static void Clear()
		{
			mouseHeld = mouseWasHeld = mouseDown = mouseUp = false;
			keysHeld.Clear();
			keysWereHeld.Clear();
			keysDown.Clear();
			touches = new Touch[0];
		}

		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// Only the left button (0) is tracked; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	// Kept in a file under Application.persistentDataPath, written by Save().
	public static class PlayerPrefs
	{
		internal static string loadedFrom;
		static SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static SortedDictionary<string, object> Values
		{
			get
			{
				string path = FilePath;
				if (loadedFrom != path)
				{
					loadedFrom = path;
					values.Clear();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							string[] p = line.Split('\t');
							if (p.Length < 3) continue;
							string text = string.Join("\t", p.Skip(2));
							values[p[1]] = p[0] == "int" ? int.Parse(text, CultureInfo.InvariantCulture) : p[0] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
						}
					}
				}
				return values;
			}
		}

		public static IEnumerable<KeyValuePair<string, object>> All { get { return Values; } }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				lines.Add(type + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
}
