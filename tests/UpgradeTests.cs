/*
 * Drives the "upgrade" shop scene through the Game harness and checks the UI text and the
 * PlayerPrefs keys that the shop writes. Open seeds the save before any time passes, and every
 * test starts from it. Tests move the selection with drags on gunIconZone: each drag of +64
 * selects the next gun, and -64 from gun 0 wraps round to gun 9. Some tests change
 * UpgradeManager.gunData after opening and then drag, so the display is refreshed from the changed
 * data.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests
{
	// The shop on a save of 1000 money and 10 gems, guns 0-2 owned; set lets a test change the save first.
	static Game Open(System.Action set = null)
	{
		Game game = new Game("upgrade");
		// These keys are set after the Game is built but before the first wait. The occupyLevel1
		// test depends on the scene reading them once time runs.
		PlayerPrefs.SetInt("money", 1000);
		PlayerPrefs.SetInt("gem", 10);
		for (int i = 0; i < 10; i++)
		{
			PlayerPrefs.SetInt("gunHave" + i, i < 3 ? 1 : 0);
			// Gun 0's ammo is -1, while every other gun starts with 300.
			PlayerPrefs.SetInt("gunAmmo" + i, i == 0 ? -1 : 300);
		}
		set?.Invoke();
		return game.Do("wait 0.1");
	}

	static string Text(string name) { return Game.Find<GUIText>(name).text; }

	[Fact]
	public void DraggingTheWheelSelectsAGunAndShowsIt()
	{
		Game game = Open();
		Assert.Equal("武器0", Text("gunName"));
		game.Do("drag gunIconZone 0 64", "wait 1");
		Assert.Equal(1, Game.Find<UpgradeManager>("UpgradeManager").gunIconSelect);
		Assert.Equal("武器1", Text("gunName"));
		Assert.Equal("Damage 15 > Damage 17", Text("infoText1"));
		// 380 is gun 1's ammo cap, which the ammo purchases below stop at.
		Assert.Equal("弹药:  300/380", Text("ammoText"));
		Assert.Equal(0.5f, Game.Find<WeaponIcon>("gunIcon[1]").myAnimState.time, 2);
		game.Do("drag gunIconZone 0 -64", "drag gunIconZone 0 -64", "wait 1");
		Assert.Equal("武器9", Text("gunName"));
		// The newlines in the expected text are part of the shown string.
		Assert.Equal("\n\n\n\n\n\n\n\n\n\n\n\n2￥解锁", Text("lockText"));
		Assert.True(Host.Find("unlockByRMB").activeInHierarchy);
	}

	[Fact]
	public void ALockedGunTellsItsLevelAndOpensWhenThatLevelIsBeaten()
	{
		Game game = Open();
		// Three +64 drags from gun 0 select gun 3.
		game.Do("drag gunIconZone 0 64", "drag gunIconZone 0 64", "drag gunIconZone 0 64", "wait 1");
		Assert.Equal("武器3", Text("gunName"));
		Assert.Equal("区域2", Text("lockText2"));
		// Unlocking gun 3 costs 15 gems, so a save of 20 gems is left with 5.
		Assert.Equal("15", Text("unlockWeaponButText"));
		Assert.True(Host.Find("gunIcon[3].lock").activeInHierarchy);

		// A value of 100 for occupyLevel1 counts level 1 as beaten. The unlock is only stored in
		// PlayerPrefs once quitBut is clicked.
		game = Open(() => PlayerPrefs.SetInt("occupyLevel1", 100));
		game.Do("drag gunIconZone 0 64", "drag gunIconZone 0 64", "drag gunIconZone 0 64", "wait 1");
		Assert.True(Host.Find("haveWeaponGroup").activeInHierarchy);
		Assert.False(Host.Find("gunIcon[3].lock").activeInHierarchy);
		game.Do("click quitBut");
		Assert.Equal(1, PlayerPrefs.GetInt("gunHave3"));

		// A gun that needs level 0 stays locked until level 0 is beaten.
		game = Open();
		// unlockNeed.x holds the level required. With x set to 0 and no occupyLevel0 key, the gun
		// stays locked.
		Game.Find<UpgradeManager>("UpgradeManager").gunData[3].unlockNeed.x = 0f;
		game.Do("drag gunIconZone 0 64", "drag gunIconZone 0 64", "drag gunIconZone 0 64", "wait 1");
		Assert.True(Host.Find("noWeaponGroup").activeInHierarchy);
	}

	[Fact]
	public void BuyingUpgradesAndAmmoSpendsMoneyAndGemsAndSaves()
	{
		Game game = Open();
		// The money upgrade costs 200 (1000 to 800) and the gem upgrade costs 2 (10 to 8). Each
		// raises its level key to 1.
		game.Do("click upgradeWithMoneyBut1", "click upgradeWithGemBut2");
		Assert.Equal(800, PlayerPrefs.GetInt("money"));
		Assert.Equal(8, PlayerPrefs.GetInt("gem"));
		Assert.Equal(1, PlayerPrefs.GetInt("gunUpgrade1Level0"));
		Assert.Equal(1, PlayerPrefs.GetInt("gunUpgrade2Level0"));
		Assert.Equal("伤害 等级1", Text("propName1"));
		Assert.Equal("Damage 12 > Damage 14", Text("infoText1"));
		Assert.Equal("300", Text("upgradeWithMoneyBut1Text"));
		// The money text is padded to nine digits.
		Assert.Equal("金币:000000800", Text("moneyText"));

		// One ammo purchase adds 50 rounds for 120 money, giving 300 to 350 and 800 to 680.
		game.Do("drag gunIconZone 0 64", "wait 1", "click buyAmmoBut");
		Assert.Equal(350, PlayerPrefs.GetInt("gunAmmo1"));
		Assert.Equal(680, PlayerPrefs.GetInt("money"));
		game.Do("click buyAmmoBut");
		// The second purchase stops at the 380 cap instead of adding another 50, and the button
		// hides once the gun is full.
		Assert.Equal(380, PlayerPrefs.GetInt("gunAmmo1"));
		Assert.False(Host.Find("buyAmmoBut").activeInHierarchy);

		// A next level with no money price hides the money button: it would buy for nothing.
		Game.Find<UpgradeManager>("UpgradeManager").gunData[2].firstUpgradePrice[1].x = 0f;
		game.Do("drag gunIconZone 0 64", "wait 1");
		Assert.False(Host.Find("upgradeWithMoneyBut1").activeInHierarchy);
	}

	[Fact]
	public void TooLittleMoneyOrGemsShowsTheTipAndBuysNothing()
	{
		Game game = Open(() => { PlayerPrefs.SetInt("money", 150); PlayerPrefs.SetInt("gem", 1); });
		game.Do("click upgradeWithMoneyBut1");
		Assert.Equal("金钱不足", Text("tipsText"));
		// Clicking tipsText dismisses the tip before the next button is tried.
		game.Do("click tipsText", "click upgradeWithGemBut1");
		Assert.Equal("宝石数量不足", Text("tipsText"));
		Assert.Equal(0, PlayerPrefs.GetInt("gunUpgrade1Level0"));
		Assert.Equal(150, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("gem"));
	}

	[Fact]
	public void UnlockingWithGemsNeedsEnoughGems()
	{
		Game game = Open();
		game.Do("drag gunIconZone 0 64", "drag gunIconZone 0 64", "drag gunIconZone 0 64", "wait 1", "click unlockWeaponBut");
		Assert.Equal("宝石数量不足", Text("tipsText"));
		Assert.Equal(0, PlayerPrefs.GetInt("gunHave3"));

		game = Open(() => PlayerPrefs.SetInt("gem", 20));
		game.Do("drag gunIconZone 0 64", "drag gunIconZone 0 64", "drag gunIconZone 0 64", "wait 1", "click unlockWeaponBut");
		Assert.Equal(1, PlayerPrefs.GetInt("gunHave3"));
		Assert.Equal(5, PlayerPrefs.GetInt("gem"));
		Assert.True(Host.Find("haveWeaponGroup").activeInHierarchy);
	}

	[Fact]
	public void TheRmbButtonsAnswerUnpaidAndTheShopLeadsOn()
	{
		Game game = Open();
		// RMB payments fail here, so the tip shows and no save key changes.
		game.Do("click RmbUpgrade");
		Assert.Equal("支付失败", Text("tipsText"));
		Assert.Equal(0, PlayerPrefs.GetInt("gunUpgrade1Level0"));
		game.Do("click tipsText", "drag gunIconZone 0 64", "drag gunIconZone 0 64", "wait 1", "click RmbUpgradeAmmo");
		Assert.Equal("支付失败", Text("tipsText"));
		Assert.Equal(300, PlayerPrefs.GetInt("gunAmmo2"));
		game.Do("click tipsText", "drag gunIconZone 0 -64", "drag gunIconZone 0 -64", "drag gunIconZone 0 -64", "wait 1", "click unlockByRMB");
		Assert.Equal("支付失败", Text("tipsText"));
		Assert.Equal(0, PlayerPrefs.GetInt("gunHave9"));
		game.Do("click addGem");
		Assert.Equal("pay", Host.sceneName);
		Assert.Equal(1, PayMg.type);
		// Each call to Open builds a fresh shop, because the previous click left the scene for
		// "pay".
		Open().Do("click addMoney");
		Assert.Equal(0, PayMg.type);
		Open().Do("click quitBut");
		Assert.Equal("levelselect", Host.sceneName);
	}

	[Fact]
	public void ThePriceAndPropTablesFollowTheirSteps()
	{
		Open();
		StandardWeaponData gun2 = ((UpgradeManager)Game.Find<UpgradeManager>("UpgradeManager")).gunData[2];
		// Index 0 is zero in both parts.
		Assert.Equal(new Vector2(0f, 0f), gun2.firstUpgradePrice[0]);
		Assert.Equal(new Vector2(300f, 2f), gun2.firstUpgradePrice[1]);
		Assert.Equal(new Vector2(1100f, 10f), gun2.secondUpgradePrice[9]);
		Assert.Equal(38f, gun2.newFirstProp[9]);
		Assert.Equal("Rate 6.5/s", gun2.secondUpgradeInfo[9]);
	}
}
