/*
 * Runs the "test" scene through the Game harness and checks the XML screen and the developer
 * scripts by what they leave behind. It looks at the data file on disk, the text Game.Show
 * returns, what was printed to the console, and scene objects found by name. Each test builds a
 * Game, advances time with "wait" commands, and then asserts on the result.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TestSceneTests
{
	[Fact]
	public void TheXmlScreenWritesTenRecordsThenSavesAndLoadsThem()
	{
		Game game = new Game("test").Do("wait 0.1");
		string file = Path.Combine(Application.persistentDataPath, "TestData.xml");
		// A tenth of a second after start, the file already holds ten lines, so it is written when
		// the scene starts.
		Assert.Equal(10, File.ReadAllLines(file).Length);
		Assert.Contains("<Test1>?</Test1>", File.ReadAllText(file));
		Assert.Contains("FSave", game.Show());

		// Restart reloads the scene over the same file, which still holds the "?" value.
		game.Restart("test");
		game.Do("wait 0.1");
		Assert.Contains("label: Saved", game.Show());
		Assert.Contains("<Test1>?</Test1>", File.ReadAllText(file));

		game.Do("click save", "click load");
		Assert.Equal(10, File.ReadAllLines(file).Length);
		// Index 9 is the tenth record, and after save then load it carries the typed values.
		TestData record = Game.Find<XML>("XML").myData[9]._iUser;
		Assert.Equal(("Test1", "测试2", 1.23f, 50), (record.Test1, record.Test2, record.Test3, record.Test4));
		string shown = game.Show();
		Assert.Contains("label: 测试2", shown);
		Assert.Contains("label: 1.23", shown);
	}

	[Fact]
	public void TheDeveloperScriptsDoWhatTheySay()
	{
		StringWriter printed = new StringWriter();
		// The real console is restored in finally, so a failing start cannot leave Console
		// redirected for later tests.
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		Game game;
		try
		{
			game = new Game("test").Do("wait 0.1");
		}
		finally
		{
			Console.SetOut(console);
		}
		// Only lines starting with a digit count as printed numbers, so "4.2" is kept and
		// "Starting 0.02" is dropped.
		float[] numbers = printed.ToString().Split('\n').Where(l => l.Trim().Length > 0 && char.IsDigit(l[0])).Select(float.Parse).ToArray();
		Assert.Equal(100, numbers.Length);
		Assert.All(numbers, n => Assert.InRange(n, 3f, 7f));
		Assert.Contains("Starting 0.02", printed.ToString());

		Assert.Equal(0.75f, Game.Find<AnimationTest>("AnimationTest").testState.time);
		AnimControl control = Game.Find<AnimControl>("AnimControl");
		Assert.Equal((1f, 0.25f, 0f, 0f), (control.shentiAnim.time, control.geboAnim.time, control.shentiAnim.speed, control.geboAnim.speed));
		Assert.Equal(new Vector3(1f, 1f, 0f).normalized, Host.Find("DirTest").transform.right);
		Assert.Equal(0.1f, Host.Find("TestRigidbody").transform.position.x, 3);

		Assert.True(Host.Find("YieldTest").active);
		game.Do("wait 0.5");
		Assert.False(Host.Find("YieldTest").active);
		// The body's x goes from 0.1 to 0.6 over a further 0.5 seconds, which is one unit per
		// second, checked to three decimals.
		Assert.Equal(0.6f, Host.Find("TestRigidbody").transform.position.x, 3);
	}
}
