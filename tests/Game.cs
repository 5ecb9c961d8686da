using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the example on its own save: a fresh folder, the game's statics as a new process has them.
public class Game
{
	public readonly StringWriter output = new StringWriter();
	public readonly Shell shell;

	public Game(string scene)
	{
		// Each game gets its own save folder, so no test sees another test's prefs.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "angryallies-" + Guid.NewGuid().ToString("N")));
		shell = new Shell(output);
		Restart(scene);
	}

	// The game's statics as they stand before any scene ran.
	static readonly List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();

	static Game()
	{
		// This is set before the class constructors below run, because GlobalData's constructor
		// already reads the prefs.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "angryallies-" + Guid.NewGuid().ToString("N")));
		foreach (Type type in typeof(GlobalData).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition)
				continue;
			// Running every class constructor first means the kept values are the initial ones,
			// not those left by an earlier test.
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// Constants have no storage to set, and readonly statics are left as they are.
				if (!f.IsLiteral && !f.IsInitOnly)
					statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}
	}

	// The program quits (the save is written) and starts again.
	public void Restart(string scene)
	{
		Host.Quit();
		foreach (KeyValuePair<FieldInfo, object> kv in statics)
		{
			kv.Key.SetValue(null, kv.Value);
			(kv.Value as IDictionary)?.Clear();
		}
		// The kept instance is the object a test may have set answerForTests on, so every run gets
		// a new one that answers unpaid.
		PayListener.instance = new PayListener();
		shell.Start(scene);
		// A fixed seed makes random choices repeat from run to run.
		UnityEngine.Random.generator = new System.Random(7);
	}

	public Game Do(params string[] commands)
	{
		foreach (string c in commands)
			shell.Do(c);
		return this;
	}

	public string Show()
	{
		// Only what this show writes is returned.
		int from = output.ToString().Length;
		shell.Do("show");
		return output.ToString().Substring(from);
	}

	public static T Find<T>(string name) where T : Component
	{
		return Host.Find(name).GetComponent<T>();
	}
}
