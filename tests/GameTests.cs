/*
 * Plays the main game scene through the shell. Play makes a save with the help pages marked seen
 * and guns 0 to 2 owned, lets a test change settings before the first frame, runs 0.02 seconds and
 * sets genTimer to 1000. The tests then press keys and GUI buttons and check the player's position
 * and gun, the game manager, GuiManager.controlphase, Time.timeScale and the save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	// The game on a save whose help pages were seen; level 0, kill mode, unless the test sets otherwise first.
	public static Game Play(System.Action set = null)
	{
		Game game = new Game("maingame");
		// The save and the set action are applied after the scene is started but before any frame
		// runs.
		PlayerPrefs.SetInt("RetardLookPlayTut", 1);
		for (int i = 0; i < 3; i++)
			PlayerPrefs.SetInt("gunHave" + i, 1);
		PlayerPrefs.SetInt("gunAmmo0", -1);
		set?.Invoke();
		game.Do("wait 0.02");
		Manager.genTimer = 1000f;
		return game;
	}

	/// <summary>
	/// Each property looks its object up again, so it follows the current scene after a restart.
	/// </summary>
	public static Player Player { get { return Game.Find<Player>("Player"); } }
	public static GameManager Manager { get { return Game.Find<GameManager>("GameManager"); } }
	static GuiManager Gui { get { return Game.Find<GuiManager>("GuiManager"); } }
	static int Bullets { get { return GameObject.FindGameObjectsWithTag("PlayerBullet").Length; } }

	[Fact]
	public void SchemeZeroAndTheKeyboardMoveJumpFireAndChangeGuns()
	{
		Game game = Play();
		// The expected positions imply 0.03 per frame. D held for 25 frames gives 0.75, A for 10
		// frames takes off 0.30, and the two-frame right-button click adds 0.06, ending at 0.51.
		game.Do("key D 25");
		Assert.Equal(0.75f, Player.transform.position.x, 2);
		game.Do("key A 10", "click rightButLargerGUI");
		Assert.Equal(0.51f, Player.transform.position.x, 2);
		game.Do("key Space 5");
		Assert.True(Player.transform.position.y > 0.2f);
		game.Do("wait 1");
		Assert.Equal(0f, Player.transform.position.y);
		// Dragging the fire pad right and up makes one bullet moving right. After a second,
		// Keypad8 fires one moving up.
		game.Do("drag firePadBigGUI 20 10");
		Assert.Equal(1, Bullets);
		Assert.True(Host.Find("PlayerBullet").GetComponent<Bullet>().velocity.x > 0f);
		game.Do("wait 1", "key Keypad8 3");
		Assert.True(Host.Find("PlayerBullet").GetComponent<Bullet>().velocity.y > 0f);
		// With only guns 0 to 2 owned, E goes 0, 1, 2, then back to 0, and gun2's object is
		// inactive again.
		game.Do("key E", "key E");
		Assert.Equal(2, Player.curGun);
		game.Do("key E");
		Assert.Equal(0, Player.curGun);
		Assert.False(Host.Find("gun2").activeSelf);
	}

	[Fact]
	public void SchemeOneUsesItsPadAndButtons()
	{
		// Scheme 1 shows its own pad and hides the scheme-zero arrows. Its pad, fire, jump and
		// weapon buttons are each tried once.
		Game game = Play(() => GlobalData.controlType = 1);
		Assert.True(Host.Find("retard_movePadGUI").activeInHierarchy);
		Assert.False(Host.Find("leftButGUI").activeInHierarchy);
		game.Do("drag retard_movePadGUI -20 0");
		Assert.True(Player.transform.position.x < -0.1f);
		Assert.False(Player.facingRight);
		game.Do("click retard_fireButGUI");
		Assert.True(Host.Find("PlayerBullet").GetComponent<Bullet>().velocity.x < 0f);
		game.Do("click retard_jumpButGUI");
		Assert.True(Player.velocity.y > 0f);
		game.Do("click retard_changeWeaponButGUI");
		Assert.Equal(1, Player.curGun);
		float x = Player.transform.position.x;
		// Two frames of D add 0.06 at the same 0.03 per frame, and the half-second wait that
		// follows adds nothing.
		game.Do("key D 2", "wait 0.5");
		Assert.Equal(x + 0.06f, Player.transform.position.x, 2);
	}

	[Fact]
	public void HelpPagesOnTheFirstGameHoldTimeUntilDismissed()
	{
		// Without the seen flag, the help pages show with timeScale at 0.0001. Each pause-button
		// click turns a page, and the second click hides the pages and restores timeScale 1.
		Game game = new Game("maingame").Do("wait 0.02");
		Assert.Equal("helpPage1[1]", Game.Find<GUITexture>("helpShower").texture.name);
		Assert.Equal(0.0001f, Time.timeScale);
		game.Do("click pauseButGUI");
		Assert.Equal("helpPage2[1]", Game.Find<GUITexture>("helpShower").texture.name);
		Assert.Equal(GuiManager.controlphase, Common.FIGHT_STATS);
		game.Do("click pauseButGUI");
		Assert.False(Game.Find<GUITexture>("helpShower").enabled);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseResumeAndExit()
	{
		Game game = Play();
		// Pause stops time and resume restores it. Exit asks for confirmation: No returns to the
		// paused state, and Yes loads level select with timeScale 1.
		game.Do("click pauseButGUI");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Host.Find("resumeGUI").activeInHierarchy);
		game.Do("click resumeGUI");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Common.FIGHT_STATS, GuiManager.controlphase);
		Assert.False(Host.Find("pauseGroup").activeInHierarchy);
		game.Do("click pauseButGUI", "click exitGUI");
		Assert.True(Host.Find("exitNoGUI").activeInHierarchy);
		game.Do("click exitNoGUI");
		Assert.Equal(Common.PAUSED_STATS, GuiManager.controlphase);
		Assert.False(Host.Find("exitConfirmGroup").activeInHierarchy);
		game.Do("click exitGUI", "click exitYesGUI");
		Assert.Equal("levelselect", Host.sceneName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheWeaponPanelTakesAnOwnedGunAndRefusesOthers()
	{
		Game game = Play();
		// The panel opens with time stopped, and after half a second the buttons sit at showPos.
		// Gun 5 is not owned, so its click changes nothing. Gun 2 is taken and its icon shown, and
		// half a second later the panel is gone.
		game.Do("click changeWeaponButGUI");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Host.Find("weaponGroup").activeInHierarchy);
		game.Do("wait 0.5");
		Assert.Equal(Common.CHANGE_WEAPON_STATS, GuiManager.controlphase);
		Assert.Equal(Game.Find<stupidFlyingWeaponBut>("weaponSelectGUI[2]").showPos, Host.Find("weaponSelectGUI[2]").transform.position);
		game.Do("click weaponSelectGUI[5]");
		Assert.Equal(Common.CHANGE_WEAPON_STATS, GuiManager.controlphase);
		Assert.Equal(0, Player.curGun);
		game.Do("click weaponSelectGUI[2]");
		Assert.Equal(2, Player.curGun);
		Assert.Equal("icon2", Game.Find<GUITexture>("changeWeaponButGUI").texture.name);
		game.Do("wait 0.5");
		Assert.Equal(Common.FIGHT_STATS, GuiManager.controlphase);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Host.Find("weaponGroup").activeInHierarchy);
	}

	[Fact]
	public void RepairAndReviveAnswerUnpaidAndReturnLoses()
	{
		// In mode 2, 30 damage leaves shield 70. The repair button and yes are clicked, but with
		// billing answering unpaid the shield stays 70, and no closes the prompt.
		Game game = Play(() => GlobalData.curMode = 2);
		Player.UnderAttack(30f, Vector3.left, 0f);
		game.Do("click isBtn", "click isBtn");
		Assert.Equal("2￥耐久回复", Game.Find<GUIText>("confirm_text").text);
		Assert.True(Host.Find("yesBtn").activeInHierarchy);
		game.Do("click yesBtn", "click yesBtn");
		Assert.Equal(70f, global::Player.shield);
		game.Do("click noBtn", "click noBtn", "wait 0.5");
		Assert.False(Host.Find("confirm").activeInHierarchy);
		Assert.Equal(Common.FIGHT_STATS, GuiManager.controlphase);

		// 100 more damage empties the shield and opens the revive prompt. Forty seconds pass
		// without game over, and an unpaid revive keeps the prompt. Only return ends the game, in
		// phase 21.
		Player.UnderAttack(100f, Vector3.left, 0f);
		Assert.Equal(0f, global::Player.shield);
		Assert.Equal("0/100", Game.Find<GUIText>("playerStat").text);
		Assert.True(Host.Find("reviveGUI").activeInHierarchy);
		Assert.Equal(Common.IS_REVIVE_STATS, GuiManager.controlphase);
		game.Do("wait 40");
		Assert.False(Manager.gameOver);
		game.Do("click reviveGUI");
		Assert.True(Host.Find("reviveGUI").activeInHierarchy);
		game.Do("click returnGUI");
		Assert.Equal("失败", Game.Find<GUIText>("winTitle").text);
		Assert.Equal(21, GuiManager.controlphase);
		game.Do("click winText");
		Assert.Equal("levelselect", Host.sceneName);
	}

	[Fact]
	public void KillingToTheGoalWinsAndLevelSelectShowsTheOccupy()
	{
		Game game = Play(() => PlayerPrefs.SetInt("money", 100));
		Player.isGod = true;
		// Only the first robot type spawns, with no delay. Each pass holds Keypad6 for 50 frames,
		// up to 40 passes, until gameOver. Three kills win: money goes from 100 to 250, occupy of
		// level 0 becomes 34, and the endless gun keeps -1 ammo.
		Manager.enemyPrefabs = new[] { Manager.enemyPrefabs[0] };
		Manager.genTimer = 0f;
		for (int i = 0; i < 40 && !Manager.gameOver; i++)
			game.Do("key Keypad6 50");
		Assert.Equal(3, Manager.kills);
		Assert.Equal("胜利", Game.Find<GUIText>("winTitle").text);
		Assert.Equal("击毁: 3\n金币: +150\n占领度: 34%", Game.Find<GUIText>("winText").text);
		Assert.Equal(34, PlayerPrefs.GetInt("occupyLevel0"));
		Assert.Equal(250, PlayerPrefs.GetInt("money"));
		Assert.Equal(-1, PlayerPrefs.GetInt("gunAmmo0"));
		Player.isGod = false;
		// After the win, even 1000 damage leaves the shield at 100.
		Player.UnderAttack(1000f, Vector3.left, 0f);
		Assert.Equal(100f, global::Player.shield);
		Assert.Equal(21, GuiManager.controlphase);
		game.Do("click winText", "wait 0.1");
		Assert.Equal("■占领度\n34%", Game.Find<GUIText>("occupyInfo").text);
	}

	[Fact]
	public void EachModeHasItsGoalAndOccupyStopsAtAHundred()
	{
		// Level 2 in mode 1 starts at occupy 67. 660 frames of D don't end it, but 10 more do. The
		// stored occupy ends at 100, and the taken-area markers are 1 and 2.
		Game game = Play(() => { GlobalData.curLevel = 2; GlobalData.curMode = 1; PlayerPrefs.SetInt("occupyLevel2", 67); });
		game.Do("key D 660");
		Assert.False(Manager.gameOver);
		game.Do("key D 10");
		Assert.True(Manager.gameOver);
		Assert.Equal(100, PlayerPrefs.GetInt("occupyLevel2"));
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("lastGameTaveoverAnArea"), PlayerPrefs.GetInt("lastGameTaveoverAreaNum")));

		// The marker is cleared before the restart, so a 0 later shows the mode 2 win didn't set
		// it again.
		PlayerPrefs.SetInt("lastGameTaveoverAnArea", 0);
		game.Restart("maingame");
		GlobalData.curLevel = 2;
		GlobalData.curMode = 2;
		game.Do("wait 0.02");
		Manager.genTimer = 1000f;
		Player.isGod = true;
		// Mode 2 is won between 49.9 and 50.1 seconds, with isGod keeping the player alive.
		game.Do("wait 49.9");
		Assert.False(Manager.gameOver);
		game.Do("wait 0.2");
		Assert.Equal("胜利", Game.Find<GUIText>("winTitle").text);
		Assert.Equal(100, PlayerPrefs.GetInt("occupyLevel2"));
		Assert.Equal(0, PlayerPrefs.GetInt("lastGameTaveoverAnArea"));

		// Level 10 in mode 99 runs 100 seconds with no game over and no kills.
		Play(() => { GlobalData.curLevel = 10; GlobalData.curMode = 99; }).Do("wait 100");
		Assert.False(Manager.gameOver);
		Assert.Equal(new[] { 0 }, new[] { Manager.kills });
	}
}
