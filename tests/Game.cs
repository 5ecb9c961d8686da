using System;
using System.IO;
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
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "angryallies-" + Guid.NewGuid().ToString("N")));
		shell = new Shell(output);
		Restart(scene);
	}

	// The program quits (the save is written) and starts again.
	public void Restart(string scene)
	{
		Host.Quit();
		foreach (Type type in typeof(GlobalData).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition)
				continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
		}
		shell.Start(scene);
		foreach (Type type in typeof(GlobalData).Assembly.GetTypes())
			type.TypeInitializer?.Invoke(null, null);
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
		int from = output.ToString().Length;
		shell.Do("show");
		return output.ToString().Substring(from);
	}

	public static T Find<T>(string name) where T : Component
	{
		return Host.Find(name).GetComponent<T>();
	}
}
