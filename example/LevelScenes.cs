/*
 * Builds the menu scenes and the data tables they share. Levels and Weapons each fill a fresh
 * object with one data component per entry, worked out from the index, and the level select,
 * upgrade and main game scenes call them for their own copies. Sound gives a scene two audio
 * sources and its clips, and every builder here but BuildPay starts with it. Button pairs a
 * texture with a child text, and all builders lay out their elements through the shared slot
 * order.
 */
using UnityEngine;

// The menus: level select, the upgrade shop, the pay screen and the options.
public static partial class Scenes
{
	// Ten levels and the survival level (10).
	static LevelDiffData[] Levels()
	{
		GameObject go = Obj("levelData");
		LevelDiffData[] levels = new LevelDiffData[11];
		for (int i = 0; i < levels.Length; i++)
		{
			// Worked for i = 2: name "Area 3", 15 gems, weapon 5, 7 kills, 20 distance, 50
			// seconds, texture type 2; for i = 10: 55 gems, weapon 6, 23 kills.
			LevelDiffData l = go.AddComponent<LevelDiffData>();
			l.levelName = i < 10 ? new[] { "Area " + (i + 1), "区域" + (i + 1) } : new[] { "Survival", "生存" };
			l.awardName = new[] { "Award: " + (i + 1) * 5 + " gems and gun " + (3 + i % 7), "奖励: " + (i + 1) * 5 + " 宝石, 武器 " + (3 + i % 7) };
			l.awardGem = (i + 1) * 5;
			// Award weapons cycle through 3 to 9 as i % 7 runs 0 to 6.
			l.awardWeapon = 3 + i % 7;
			l.killModeTotal = 3 + 2 * i;
			l.runModeTotal = 10 + 5 * i;
			l.survModeTotal = 30 + 10 * i;
			// Texture type cycles 0, 1, 2, matching the three background textures the main game
			// builds.
			l.levelTextureType = i % 3;
			levels[i] = l;
		}
		return levels;
	}

	static SoundManager Sound()
	{
		SoundManager s = Add<SoundManager>("SoundManager");
		// Music and sound each get their own AudioSource on the same object.
		s.musicSource = s.gameObject.AddComponent<AudioSource>();
		s.soundSource = s.gameObject.AddComponent<AudioSource>();
		s.musicClips = new[] { new AudioClip("music0"), new AudioClip("music1"), new AudioClip("music2"), new AudioClip("music3") };
		s.soundClips = new[] { new AudioClip("click"), new AudioClip("buy") };
		return s;
	}

	static void BuildLevelSelect()
	{
		Sound();
		LevelSelectManager m = Add<LevelSelectManager>("LevelSelectManager");
		m.levelData = Levels();
		m.diffTexture = Blanks("diffTexture", 10);
		// The unlocked look starts shown and the locked one hidden; the other groups start
		// inactive.
		m.levelUnlockGroup = Group("levelUnlockGroup", true);
		Tex("levelUnlockIcon", m.levelUnlockGroup.transform);
		m.levelLockGroup = Group("levelLockGroup", false);
		Tex("levelLockIcon", m.levelLockGroup.transform);
		m.modeGroup = Group("modeGroup", false);
		m.modeBut = Texs("modeBut", 3, m.modeGroup.transform);
		m.modeInfo = new GUIText[3];
		for (int i = 0; i < 3; i++)
			m.modeInfo[i] = Text("modeInfo[" + i + "]", m.modeGroup.transform);
		m.awardGroup = Group("awardGroup", false);
		m.awardText = Text("awardText", m.awardGroup.transform);
		m.waitGroup = Group("waitGroup", false);
		Text("waitText", m.waitGroup.transform, "请等候...");
		m.UnlockPay = Tex("UnlockPay");
		m.LockPay = Tex("LockPay");
		m.levelText = Text("levelText");
		m.modeText = Text("modeText");
		m.buyText = Text("buyText");
		m.levelPlusBut = Tex("levelPlusBut");
		m.levelMinuBut = Tex("levelMinuBut");
		m.playBut = Tex("playBut");
		m.playButSpt = m.playBut.gameObject.AddComponent<GUITextureFadeOut>();
		m.lockBut = Tex("lockBut");
		m.lockButSpt = m.lockBut.gameObject.AddComponent<GUITextureFadeOut>();
		m.lockBut.gameObject.active = false;
		m.toupgradeBut = Tex("toupgradeBut");
		m.mapTF = Obj("map").transform;
		m.mapPos = new Vector2[10];
		for (int i = 0; i < 10; i++)
			m.mapPos[i] = new Vector2(-i, i % 3);
		m.diffGUI = Tex("diffGUI");
		m.exitBut = Tex("exitBut");
		m.occupyInfo = Text("occupyInfo");
		m.survBut = Tex("survBut");
		m.helpShower = Tex("helpShower");
		m.helpShower.enabled = false;
		m.helpPage1 = Blanks("helpPage1", 2);
		m.helpPage2 = Blanks("helpPage2", 2);
		m.loadingPage = Tex("loadingPage");
		m.loadingPage.gameObject.active = false;
		m.loadingPageWithGem = Tex("loadingPageWithGem");
		m.loadingPageWithGem.gameObject.active = false;
	}

	static StandardWeaponData[] Weapons()
	{
		GameObject go = Obj("gunData");
		StandardWeaponData[] guns = new StandardWeaponData[10];
		for (int i = 0; i < 10; i++)
		{
			// Worked for i = 5: ammo costs 200, a pack holds 50, maxAmmo is 300, the unlock need
			// is (3, 25), and the price component starts at (350, 1).
			StandardWeaponData d = go.AddComponent<StandardWeaponData>();
			d.index = i;
			d.weaponName = new[] { "Gun " + i, "武器" + i };
			d.weaponInfo = new[] { "A gun of the mech", "机甲的武器" };
			d.firstUpgradeName = new[] { "Damage", "伤害" };
			d.secondUpgradeName = new[] { "Rate", "射速" };
			// Each upgrade table has ten slots, so Gun can index newFirstProp and newSecondProp by
			// upgrade levels 0 to 9; their values are left at the defaults here.
			d.firstUpgradeInfo = new string[10];
			d.secondUpgradeInfo = new string[10];
			d.firstUpgradePrice = new Vector2[10];
			d.secondUpgradePrice = new Vector2[10];
			d.newFirstProp = new float[10];
			d.newSecondProp = new float[10];
			d.ammoPrice = 100 + 20 * i;
			d.ammoAmount = 50;
			// Gun 0 gets -1, the value Gun's ammo field marks as endless; the others fall by 20
			// per index, from 380 for gun 1.
			d.maxAmmo = i == 0 ? -1 : 400 - 20 * i;
			//guns 3-6 open by beating a level or with gems, 7-9 only with RMB
			d.unlockNeed = i < 3 ? new Vector2(-1f, 0f) : i < 7 ? new Vector2(i - 2, 5 * i) : new Vector2(-1f, 0f);
			d.icon = Blank("icon" + i);
			d.lockIcon = Blanks("lockIcon" + i, 2);
			WeaponPriceChangeLite price = d.gameObject.AddComponent<WeaponPriceChangeLite>();
			// Both change components point back at the same weapon data; for i = 2 prop1 starts at
			// 20 and the price at (200, 1).
			price.changeTarget = d;
			price.startPrice = new Vector2(100f + 50f * i, 1f);
			price.addPrice = new Vector2(100f, 1f);
			WeaponPropChangeLite prop = d.gameObject.AddComponent<WeaponPropChangeLite>();
			prop.changeTarget = d;
			prop.startProp1 = 10f + 5f * i;
			prop.addProp1 = 2f;
			prop.startProp2 = 2f;
			prop.addProp2 = 0.5f;
			prop.str11 = "Damage ";
			prop.str21 = "Rate ";
			prop.str22 = "/s";
			guns[i] = d;
		}
		return guns;
	}

	static GUITexture Button(string name, GameObject parent, out GUIText text)
	{
		GUITexture but = Tex(name, parent.transform);
		// The text is a child of its texture and still takes its own slot.
		text = Text(name + "Text", but);
		return but;
	}

	static void BuildUpgrade()
	{
		Sound();
		UpgradeManager m = Add<UpgradeManager>("UpgradeManager");
		// Starts at -1, below every icon index 0 to 9.
		m.lastGunIconSelect = -1;
		m.gunData = Weapons();
		m.levelData = Levels();
		m.haveWeaponGroup = Group("haveWeaponGroup", false);
		m.noWeaponGroup = Group("noWeaponGroup", false);
		m.poorBGroup = Group("poorBGroup", false);
		m.tips = Group("tips", false);
		m.tipsText = Text("tipsText", m.tips.transform);
		m.moneyText = Text("moneyText");
		m.gemText = Text("gemText");
		m.gunName = Text("gunName");
		m.gunInfo = Text("gunInfo");
		GameObject have = m.haveWeaponGroup;
		m.propName1 = Text("propName1", have.transform);
		m.propName2 = Text("propName2", have.transform);
		m.levelText1 = Text("levelText1", have.transform);
		m.levelText2 = Text("levelText2", have.transform);
		m.infoText1 = Text("infoText1", have.transform);
		m.infoText2 = Text("infoText2", have.transform);
		m.ammoText = Text("ammoText", have.transform);
		m.upgradeWithMoneyBut1 = Button("upgradeWithMoneyBut1", have, out m.upgradeWithMoneyButText1);
		m.upgradeWithMoneyBut2 = Button("upgradeWithMoneyBut2", have, out m.upgradeWithMoneyButText2);
		m.upgradeWithGemBut1 = Button("upgradeWithGemBut1", have, out m.upgradeWithGemButText1);
		m.upgradeWithGemBut2 = Button("upgradeWithGemBut2", have, out m.upgradeWithGemButText2);
		m.buyAmmoBut = Button("buyAmmoBut", have, out m.buyAmmoButText);
		m.buyAmmoButText2 = Text("buyAmmoButText2", m.buyAmmoBut);
		m.RmbUpgrade = Tex("RmbUpgrade", have.transform);
		m.RmbUpgradeText = Text("RmbUpgradeText", have.transform);
		m.RmbUpgradeText.gameObject.AddComponent<TextControler>();
		m.RmbUpgradeAmmo = Tex("RmbUpgradeAmmo", have.transform);
		GameObject no = m.noWeaponGroup;
		m.lockText = Text("lockText", no.transform);
		m.lockText2 = Text("lockText2", no.transform);
		m.unlockWeaponBut = Button("unlockWeaponBut", no, out m.unlockWeaponButText);
		// Both unlock buttons are moved off the slot grid to fixed places in the right column.
		m.unlockWeaponBut.transform.position = new Vector3(0.875f, 0.35f, 0f);
		m.unlockByRMB = Button("unlockByRMB", no, out m.unlockByRMBText);
		m.unlockByRMB.transform.position = new Vector3(0.875f, 0.18f, 0f);
		m.unlockByRMBText.gameObject.AddComponent<TextControler>();
		m.quitBut = Tex("quitBut");
		m.addGem = Tex("addGem");
		m.addMoney = Tex("addMoney");
		m.gunIconZone = Tex("gunIconZone");
		m.gunIconZone.transform.position = new Vector3(0.875f, 0.5f, 0f);
		m.gunIconZone.pixelInset = new Rect(0f, 0f, 56f, 140f);
		m.gunIcon = Texs("gunIcon", 10);
		for (int i = 0; i < 10; i++)
		{
			// Each icon knows its index and gets a lock overlay as a child texture plus an
			// Animation.
			WeaponIcon icon = m.gunIcon[i].gameObject.AddComponent<WeaponIcon>();
			icon.myindex = i;
			icon.chield = Tex("gunIcon[" + i + "].lock", m.gunIcon[i]).gameObject;
			m.gunIcon[i].gameObject.AddComponent<Animation>();
		}
	}

	static void BuildPay()
	{
		// The pay screen builds no SoundManager.
		PayMg m = Add<PayMg>("PayMg");
		m.quitBtn = Tex("quitBtn");
		m.gemPanel = Group("gemPanel", true);
		m.moneyPanel = Group("moneyPanel", true);
		m.buyGemBtns = Texs("buyGemBtns", 4, m.gemPanel.transform);
		m.buyMoneyBtns = Texs("buyMoneyBtns", 4, m.moneyPanel.transform);
		// Four entries per table, one per button of each panel, matched by index.
		m.usedGem = new[] { 2, 4, 6, 10 };
		m.usedMoney = new[] { 2, 4, 6, 10 };
		m.getGem = new[] { 10, 25, 40, 80 };
		m.getMoney = new[] { 5000, 12000, 20000, 40000 };
	}

	static void BuildOption()
	{
		Sound();
		OptionManager m = Add<OptionManager>("OptionManager");
		m.butLanguage = Tex("butLanguage");
		m.butSound = Tex("butSound");
		m.butMusic = Tex("butMusic");
		m.butexit = Tex("butexit");
		// Each picture table has two entries, like the two-entry name tables elsewhere.
		m.picLanguage = new[] { Blank("English"), Blank("中文") };
		m.picDisable = new[] { Blank("Off"), Blank("关") };
		m.picEnable = new[] { Blank("On"), Blank("开") };
	}
}
