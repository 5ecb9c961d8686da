/*
 * Checks what a fresh save holds after the start scene, and that the English button sets and
 * stores language 0.
 */
using UnityEngine;
using Xunit;

public class FirstLaunchTests
{
	[Fact]
	public void FirstRunWritesTheStartingSaveAndALaterRunLeavesItAlone()
	{
		// One second after start, the menu shows and the starting save is written. After money is
		// changed and the program restarted in the same folder, the changed value stays.
		Game game = new Game("start").Do("wait 1");
		Assert.Equal("menu", Host.sceneName);
		Assert.Equal(1000, PlayerPrefs.GetInt("money"));
		Assert.Equal(10, PlayerPrefs.GetInt("gem"));
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { PlayerPrefs.GetInt("gunHave0"), PlayerPrefs.GetInt("gunHave1"), PlayerPrefs.GetInt("gunHave2"), PlayerPrefs.GetInt("gunHave3") });
		Assert.Equal(-1, PlayerPrefs.GetInt("gunAmmo0"));
		Assert.Equal(300, PlayerPrefs.GetInt("gunAmmo1"));
		Assert.Equal(1, PlayerPrefs.GetInt("langType"));

		PlayerPrefs.SetInt("money", 5);
		game.Restart("start");
		game.Do("wait 1");
		Assert.Equal("menu", Host.sceneName);
		Assert.Equal(5, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void TheEnglishButtonSetsAndSavesTheLanguage()
	{
		// The bare "click" is refused as missing an argument. Only the second command presses the
		// button.
		Game game = new Game("start").Do("click", "click englishBut");
		Assert.Contains("missing argument: click", game.output.ToString());
		Assert.Equal(0, GlobalData.langType);
		Assert.Equal(0, PlayerPrefs.GetInt("langType"));
		Assert.Equal("menu", Host.sceneName);
	}
}
