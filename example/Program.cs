/*
 * Runs the game without a window: Main loads a scene, then hands each line of standard input to
 * Do, which turns it into simulated mouse and key input and advances the game with Host.Step.
 * Start resets Host and installs the scene table, so it comes before any command. Click and drag
 * go through Press, which puts the mouse on a GUI element or an OnGUI button. Show and inspect
 * print the live objects, the labels and a behaviour's public fields through Format. Each command
 * is echoed to the writer first, so a transcript can be read back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host: starts a scene, then runs one command a line from standard input.
public class Shell
{
	/// <summary>
	/// Everything the shell prints goes here: Main passes Console.Out, and the tests pass a
	/// StringWriter.
	/// </summary>
	readonly TextWriter output;

	public Shell(TextWriter output)
	{
		this.output = output;
	}

	public static int Main(string[] args)
	{
		Shell shell = new Shell(Console.Out);
		// With no argument, the first scene is "start".
		shell.Start(args.Length > 0 ? args[0] : "start");
		string line;
		// The loop ends at end of input, so a piped run reaches Host.Quit after its last command.
		while ((line = Console.ReadLine()) != null)
			shell.Do(line);
		Host.Quit();
		return 0;
	}

	public void Start(string scene)
	{
		Host.Reset();
		Host.sceneNames = Scenes.names;
		Host.buildScene = Scenes.Build;
		Host.LoadScene(scene);
	}

	/// <summary>
	/// One Host.Step is one frame. A count of zero or less steps nothing.
	/// </summary>
	public void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Step();
	}

	public void Do(string line)
	{
		// Runs of spaces collapse. An empty or all-space line returns before the echo.
		string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0)
			return;
		output.WriteLine("> " + line);
		// These are the minimum part counts: 4 for drag (name and two offsets), 2 for click, key,
		// wait, load and inspect, and 1 for the rest. For example, "click" alone has 1 part, which
		// is less than 2, so only the missing-argument line is printed.
		if (p.Length < (p[0] == "drag" ? 4 : new[] { "click", "key", "wait", "load", "inspect" }.Contains(p[0]) ? 2 : 1))
		{
			output.WriteLine("missing argument: " + line);
			return;
		}
		switch (p[0])
		{
			// Press holds the mouse down for one frame, then the release gets a frame of its own,
			// so a click costs two frames.
			case "click":
				if (!Press(p[1])) return;
				Frames(1);
				Input.mouseHeld = false;
				Frames(1);
				break;
			case "drag":
				if (!Press(p[1])) return;
				Frames(1);
				// After the press frame, the mouse moves from its pressed point in five equal
				// steps of one frame each. "drag pad 20 10" passes (4,2), (8,4) and so on, and
				// ends at (+20,+10).
				Vector3 start = Input.mousePosition;
				for (int i = 1; i <= 5; i++)
				{
					Input.mousePosition = start + new Vector3(Number(p[2]) * i / 5f, Number(p[3]) * i / 5f, 0f);
					Frames(1);
				}
				Input.mouseHeld = false;
				Frames(1);
				break;
			case "key":
				// Enum.Parse needs the exact KeyCode name, such as "D" or "Keypad8". The key is
				// held for the given frame count (1 by default), and one more frame runs after
				// release.
				KeyCode key = Enum.Parse<KeyCode>(p[1]);
				Input.keysHeld.Add(key);
				Frames(p.Length > 2 ? int.Parse(p[2]) : 1);
				Input.keysHeld.Remove(key);
				Frames(1);
				break;
			case "wait":
				// Seconds are rounded to whole frames. If frameStep is 0.02, "wait 0.5" runs 25
				// frames.
				Frames((int)Math.Round(Number(p[1]) / Host.frameStep));
				break;
			case "load":
				Application.LoadLevel(p[1]);
				Frames(1);
				break;
			case "show":
				Show();
				break;
			case "inspect":
				Inspect(p[1]);
				break;
			case "prefs":
				foreach (KeyValuePair<string, object> kv in PlayerPrefs.All)
					output.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
				break;
			default:
				output.WriteLine("unknown command: " + p[0]);
				break;
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Mouse down on the middle of the GUI element, or of the OnGUI button with that text.
	bool Press(string name)
	{
		// A GUIElement on the named object wins. Otherwise the first OnGUI button whose text
		// equals the name is used. GUI rects count y from the top, so y is flipped: on a 480-high
		// screen, a button centred at y=100 puts the mouse at y=380.
		GameObject go = Host.Find(name);
		GUIElement element = go ? go.GetComponent<GUIElement>() : null;
		if (element)
		{
			Input.mousePosition = element.GetScreenRect().center;
		}
		else
		{
			int i = GUI.buttons.FindIndex(b => b.Value == name);
			if (i < 0)
			{
				output.WriteLine("no GUI element " + name);
				return false;
			}
			Vector2 c = GUI.buttons[i].Key.center;
			Input.mousePosition = new Vector3(c.x, Screen.height - c.y, 0f);
		}
		Input.mouseHeld = true;
		return true;
	}

	void Show()
	{
		output.WriteLine("scene: " + Host.sceneName);
		// The loop walks a copy of the object list. Inactive objects are skipped, and texts and
		// textures are listed only while enabled. An object with neither is listed by position
		// only if it is a root or has more than one component.
		foreach (GameObject go in Host.objects.ToList())
		{
			if (!go.activeInHierarchy)
				continue;
			GUIText text = go.GetComponent<GUIText>();
			GUITexture texture = go.GetComponent<GUITexture>();
			if (text && text.enabled)
				output.WriteLine("  text " + go.name + ": " + text.text.Replace("\n", "\\n"));
			else if (texture && texture.enabled)
				output.WriteLine("  texture " + go.name + ": " + texture.texture);
			else if (!text && !texture && (go.transform.parent == null || go.GetComponents(typeof(Component)).Length > 1))
				output.WriteLine("  object " + go.name + " " + go.transform.position);
		}
		foreach (KeyValuePair<Rect, string> label in GUI.labels)
			output.WriteLine("  label: " + label.Value);
	}

	void Inspect(string name)
	{
		GameObject go = Host.Find(name);
		if (!go)
		{
			output.WriteLine("no object " + name);
			return;
		}
		// Prints only the public instance fields of each MonoBehaviour.
		foreach (MonoBehaviour script in go.GetComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>())
		{
			output.WriteLine(script.GetType().Name + ":");
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				output.WriteLine("  " + f.Name + " = " + Format(f.GetValue(script)));
		}
	}

	static string Format(object value)
	{
		// Arrays print element by element, recursively, as in "[1, 2]". A destroyed Unity object
		// fails its bool test and prints "null". Newlines are escaped so each value stays on one
		// line.
		if (value is System.Array array && !(value is string))
			return "[" + string.Join(", ", array.Cast<object>().Select(Format)) + "]";
		if (value is UnityEngine.Object o)
			return o ? o.ToString() : "null";
		return (Convert.ToString(value, CultureInfo.InvariantCulture) ?? "null").Replace("\n", "\\n");
	}
}
