/*
 * Checks the pay scene's panels and purchases, the options buttons, and that saved options are
 * read back by a separate process.
 */
using System.Diagnostics;
using UnityEngine;
using Xunit;

public class PayAndOptionTests
{
	[Fact]
	public void PayShowsThePanelOfItsTypeAndUnpaidLeavesTheBalance()
	{
		// Type 1 shows the gem panel. With the default listener, both buys answer unpaid and
		// nothing changes. With answerForTests set, buyGemBtns[2] takes gems from 4 to 44.
		Game game = new Game("pay");
		PlayerPrefs.SetInt("gem", 4);
		PayMg.type = 1;
		game.Do("wait 0.1");
		Assert.True(Host.Find("gemPanel").activeInHierarchy);
		Assert.False(Host.Find("moneyPanel").activeInHierarchy);
		game.Do("click buyGemBtns[2]", "click buyMoneyBtns[2]");
		Assert.Equal(4, PlayerPrefs.GetInt("gem"));
		Assert.False(PayMg.gem_pay);
		Assert.False(PayMg.money_pay);

		PayListener.instance.answerForTests = true;
		game.Do("click buyGemBtns[2]");
		Assert.Equal(44, PlayerPrefs.GetInt("gem"));
		game.Do("click quitBtn");
		Assert.Equal("upgrade", Host.sceneName);
	}

	[Fact]
	public void OptionsSwitchSoundMusicAndLanguage()
	{
		// Music, sound and language each switch and change their button texture. Switching the
		// language reloads the options scene, and leaving saves the settings.
		Game game = new Game("option").Do("wait 0.1");
		AudioSource music = SoundManager.instance.musicSource;
		Assert.True(music.isPlaying);
		game.Do("click butMusic");
		Assert.False(GlobalData.enableMusic);
		Assert.False(music.isPlaying);
		Assert.Equal("关", Game.Find<GUITexture>("butMusic").texture.name);
		game.Do("click butMusic");
		Assert.True(music.isPlaying);
		game.Do("click butSound");
		Assert.False(GlobalData.enableSound);
		game.Do("click butLanguage", "wait 0.1");
		Assert.Equal("option", Host.sceneName);
		Assert.Equal("English", Game.Find<GUITexture>("butLanguage").texture.name);
		Assert.Equal("Off", Game.Find<GUITexture>("butSound").texture.name);
		game.Do("click butexit");
		Assert.Equal("menu", Host.sceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("enableSound"));
		Assert.Equal(0, PlayerPrefs.GetInt("langType"));
	}

	[Fact]
	public void SavedOptionsAreReadOnTheNextStart()
	{
		// The child process inherits PERSISTENT_DATA_PATH from this process, so it opens the save
		// just written. Closing its input ends its loop so it exits.
		new Game("option").Do("click butSound", "click butLanguage", "click butexit");
		Host.Quit();
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Shell).Assembly.Location + "\" option") { RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process run = Process.Start(start);
		run.StandardInput.WriteLine("wait 0.1");
		run.StandardInput.WriteLine("show");
		run.StandardInput.Close();
		string output = run.StandardOutput.ReadToEnd();
		run.WaitForExit();
		Assert.Contains("texture butLanguage: English", output);
		Assert.Contains("texture butSound: Off", output);
		Assert.Contains("texture butMusic: On", output);
	}
}
