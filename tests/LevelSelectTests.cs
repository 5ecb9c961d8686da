/*
 * Drives the level select scene. Open starts it on a save with its help pages marked seen, lets a
 * test write more of the save, then runs 0.1 seconds. The tests browse levels, check which ones
 * are locked, start a game, claim an award, try buying the locked levels, and walk the help pages.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
	// Level select on a save whose help pages were seen; set lets a test write the save first.
	static Game Open(System.Action set = null)
	{
		Game game = new Game("levelselect");
		PlayerPrefs.SetInt("RetardLookLevelTut", 1);
		set?.Invoke();
		return game.Do("wait 0.1");
	}

	static bool Live(string name) { return Host.Find(name).activeInHierarchy; }

	[Fact]
	public void BrowsingShowsTheLevelAndWraps()
	{
		Game game = Open(() => PlayerPrefs.SetInt("occupyLevel1", 34));
		// Plus from level 0 shows level 1 with its saved occupy of 34. Two minuses from there wrap
		// to level 9, displayed as 10, with a kill goal of 21. Plus then wraps back to 0.
		game.Do("click levelPlusBut");
		Assert.Equal("区域2", Game.Find<GUIText>("levelText").text);
		Assert.Equal("■占领度\n34%", Game.Find<GUIText>("occupyInfo").text);
		Assert.Equal("diffTexture[1]", Game.Find<GUITexture>("diffGUI").texture.name);
		game.Do("click levelMinuBut", "click levelMinuBut");
		Assert.Equal("区域10", Game.Find<GUIText>("levelText").text);
		Assert.Equal("击毁\n21 台机器人", Game.Find<GUIText>("modeInfo[0]").text);
		game.Do("click levelPlusBut");
		Assert.Equal(0, LevelSelectManager.curLevel);
	}

	[Fact]
	public void TheLockRuleOpensLevelsByOccupyOrUnlockAll()
	{
		// With level 0 at 100 occupy, level 1 can be played, while levels 2 and 3 show the lock
		// and LockPay. An UnLockAll string of "1" opens level 3.
		Game game = Open(() => PlayerPrefs.SetInt("occupyLevel0", 100));
		Assert.True(Live("playBut"));
		game.Do("click levelPlusBut");
		Assert.True(Live("playBut"));
		Assert.False(Live("LockPay"));
		game.Do("click levelPlusBut");
		Assert.False(Live("playBut"));
		Assert.True(Live("LockPay"));
		Assert.True(Live("levelLockIcon"));
		game.Do("click levelPlusBut");
		Assert.True(Live("LockPay"));

		game = Open(() => PlayerPrefs.SetString("UnLockAll", "1"));
		game.Do("click levelPlusBut", "click levelPlusBut", "click levelPlusBut");
		Assert.Equal(3, LevelSelectManager.curLevel);
		Assert.True(Live("playBut"));
	}

	[Fact]
	public void PlayThenAModeLoadsTheGame()
	{
		Game game = Open(() => PlayerPrefs.SetInt("occupyLevel0", 100));
		// playBut shows the mode buttons. Mode 1 loads the game with level, mode and texture type
		// all 1, saves LastLevel, and the level select music stops.
		game.Do("click levelPlusBut", "click playBut");
		Assert.True(Live("modeBut[1]"));
		Assert.True(SoundManager.instance.musicSource.isPlaying);
		SoundManager sound = SoundManager.instance;
		game.Do("click modeBut[1]");
		Assert.Equal("maingame", Host.sceneName);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { GlobalData.curLevel, GlobalData.curMode, GlobalData.levelTextureType });
		Assert.Equal(1, PlayerPrefs.GetInt("LastLevel"));
		Assert.False(sound.musicSource.isPlaying);
	}

	[Fact]
	public void SurvivalShowsOnceLevelFiveIsTakenAndPlaysLevelTen()
	{
		// A fresh save has no occupy on level 4, so survival stays hidden. A new save with level 4
		// at 100 shows it, and it loads level 10 in mode 99.
		Open();
		Assert.False(Live("survBut"));
		Game game = Open(() => PlayerPrefs.SetInt("occupyLevel4", 100));
		game.Do("click survBut");
		Assert.Equal("maingame", Host.sceneName);
		Assert.Equal(10, GlobalData.curLevel);
		Assert.Equal(99, GlobalData.curMode);
	}

	[Fact]
	public void BuyingAllLevelsAnswersUnpaid()
	{
		Game game = Open();
		// The first LockPay click shows the waiting text, and a later one shows the failure text.
		// UnLockAll is never written.
		game.Do("click levelPlusBut", "click LockPay");
		Assert.Equal("请等候...", Game.Find<GUIText>("buyText").text);
		game.Do("click levelPlusBut", "click LockPay");
		Assert.Equal("购买付费关卡失败...", Game.Find<GUIText>("buyText").text);
		Assert.Equal("", PlayerPrefs.GetString("UnLockAll"));
	}

	[Fact]
	public void TheAwardForATakenAreaIsGivenOnce()
	{
		// The markers name area 2 as taken, so the award shows at once: gems go from 3 to 18 and
		// gun 5 becomes owned. A plus click then only closes the award. After a restart on the
		// same save, no award shows and the gems stay at 18.
		Game game = Open(() =>
		{
			PlayerPrefs.SetString("firstPlayer", "1");
			PlayerPrefs.SetInt("gem", 3);
			PlayerPrefs.SetInt("lastGameTaveoverAnArea", 1);
			PlayerPrefs.SetInt("lastGameTaveoverAreaNum", 2);
		});
		Assert.True(Live("awardGroup"));
		Assert.StartsWith("奖励: 15 宝石", Game.Find<GUIText>("awardText").text);
		Assert.Equal(18, PlayerPrefs.GetInt("gem"));
		Assert.Equal(1, PlayerPrefs.GetInt("gunHave5"));
		game.Do("click levelPlusBut");
		Assert.False(Live("awardGroup"));
		Assert.Equal(0, LevelSelectManager.curLevel);
		game.Restart("levelselect");
		game.Do("wait 0.1");
		Assert.False(Live("awardGroup"));
		Assert.Equal(18, PlayerPrefs.GetInt("gem"));
	}

	[Fact]
	public void HelpPagesAchievementsAndTheWayOut()
	{
		// The seen flag is not set here, so the help pages show and exitBut turns them.
		// Achievements are reported at 100 for stage 0 and 20 for stage 1. After a restart, the
		// pages stay hidden and exitBut goes to the menu.
		Game game = new Game("levelselect");
		PlayerPrefs.SetInt("occupyLevel0", 100);
		game.Do("wait 0.1");
		Assert.Equal("helpPage1[1]", Game.Find<GUITexture>("helpShower").texture.name);
		game.Do("click exitBut");
		Assert.Equal("helpPage2[1]", Game.Find<GUITexture>("helpShower").texture.name);
		game.Do("click exitBut");
		Assert.False(Game.Find<GUITexture>("helpShower").enabled);
		Assert.Equal(100, GameCenterManager.achievements["AngryAllies_stage_0x"]);
		Assert.Equal(20, GameCenterManager.achievements["AngryAllies_stage_1x"]);
		game.Do("click toupgradeBut");
		Assert.Equal("upgrade", Host.sceneName);
		game.Restart("levelselect");
		game.Do("wait 0.1");
		Assert.False(Game.Find<GUITexture>("helpShower").enabled);
		game.Do("click exitBut");
		Assert.Equal("menu", Host.sceneName);
	}
}
