/*
 * Runs a weapon upgrade screen. It loads money, gems and each weapon's upgrade levels, ammo and
 * ownership from PlayerPrefs, shows them on GUIText and GUITexture elements, and spends currency
 * when buttons are tapped. Each frame, Update turns mouse input or the first touch into a position
 * and phase, and dealcontrol acts on them. The rounded scroll value iconpos picks the weapon that
 * RefleshGunInfo shows. After a purchase, RefleshGunInfo redraws the weapon and RefleshMoney
 * redraws the balances and persists everything through SavePerf. Paid options go through
 * PayListener, whose callbacks apply to whichever weapon is selected when they run.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradeManager : MonoBehaviour
{
	public int curWeapon;

	public int money;

	public int gem;

	public int maxBeatLevel;

	/// <summary>
	/// Number of levels Start scans for an "occupyLevel" score.
	/// </summary>
	public int maxLevel = 10;

	[NonSerialized]
	public static float iconpos;

	[NonSerialized]
	public static float iconCount;

	public float screenHeight;

	public Vector2 gunIconLastPos;

	/// <summary>
	/// True while a drag inside the icon zone is in progress. The first frame in the zone only
	/// records gunIconLastPos, so the list does not jump by the distance from an old position.
	/// </summary>
	public bool lastFrameInGunIconRect;

	public float gunIconScrollSpeed = 5f;

	/// <summary>
	/// Overwritten in Start with gunData.Length - 1, the highest icon index.
	/// </summary>
	public float gunIconScrollLength = 9f;

	public int gunIconSelect;

	public int lastGunIconSelect;

	/// <summary>
	/// Per-weapon state, indexed like gunData. A level of 9 is shown as "Max", and a gunAmmo of -1
	/// marks endless ammo.
	/// </summary>
	public int[] gunUpgrade1Level;

	public int[] gunUpgrade2Level;

	public int[] gunAmmo;

	public int[] gunHave;

	public StandardWeaponData[] gunData;

	public LevelDiffData[] levelData;

	public GameObject haveWeaponGroup;

	public GameObject noWeaponGroup;

	public GameObject poorBGroup;

	public GUIText lockText;

	public GUIText lockText2;

	public GUIText moneyText;

	public GUIText gemText;

	public GUITexture[] gunIcon;

	public GUITexture gunIconZone;

	public GUIText gunName;

	public GUIText gunInfo;

	public GUIText propName1;

	public GUIText propName2;

	public GUIText levelText1;

	public GUIText levelText2;

	public GUIText infoText1;

	public GUIText infoText2;

	public GUIText ammoText;

	public GUITexture upgradeWithMoneyBut1;

	public GUIText upgradeWithMoneyButText1;

	public GUITexture upgradeWithMoneyBut2;

	public GUIText upgradeWithMoneyButText2;

	public GUITexture upgradeWithGemBut1;

	public GUIText upgradeWithGemButText1;

	public GUITexture upgradeWithGemBut2;

	public GUIText upgradeWithGemButText2;

	public GUITexture RmbUpgrade;

	public GUITexture RmbUpgradeAmmo;

	public GUIText RmbUpgradeText;

	public GUITexture buyAmmoBut;

	public GUIText buyAmmoButText;

	public GUIText buyAmmoButText2;

	public GUITexture quitBut;

	public GUITexture addGem;

	public GUITexture addMoney;

	public GUITexture unlockWeaponBut;

	public GUIText unlockWeaponButText;

	public GUITexture unlockByRMB;

	public GUIText unlockByRMBText;

	public GameObject tips;

	public GUIText tipsText;

	public GameObject GemUpgradeBut;

	public GameObject MoneyUpgradeBut;

	/// <summary>
	/// These string arrays hold one entry per language and are indexed by GlobalData.langType.
	/// </summary>
	public string[] ammoString = new string[2] { "弹药", "弹药" };

	public string[] levelString = new string[2] { "等级", "等级" };

	public string[] unlockInfoWithLevel;

	public string[] unlockInfoWithoutLevel;

	public string[] upgradeMaxed = new string[2] { "已达最高级", "已达最高级" };

	public string[] iapTitle = new string[2] { "抱歉", "抱歉" };

	public string[] iapText = new string[2] { "您的资金不足，您希望获得额外资金吗？", "您的资金不足，您希望获得额外资金吗？" };

	public string[] iapButNo = new string[2] { "No", "No" };

	public string[] iapButYes = new string[2] { "Yes!", "Yes!" };

	/// <summary>
	/// Screen rects cached once in Start. Buttons that RefleshGunInfo later moves or toggles are
	/// tested with isingui, which reads the live rect instead.
	/// </summary>
	public Rect gunIconRect;

	public Rect upgradeWithMoneyRect1;

	public Rect upgradeWithMoneyRect2;

	public Rect upgradeWithGemRect1;

	public Rect upgradeWithGemRect2;

	public Rect buyAmmoRect;

	public Rect quitRect;

	public Rect addGemRect;

	public Rect addMoneyRect;

	public Rect unlockWeaponRect;

	[NonSerialized]
	public static int controlphase;

	public bool notonmob;

	public Vector2 touchpoint;

	public Vector2 lasttouchpoint;

	public TouchPhase touchphase;

	public int lasttouchcount;

	public bool didntmove;

	public bool lasttouchongui;

	public int touchphasetoint;

	public string[] adWallStar;

	public float foo;

	public int i;

	public int j;

	public Rect temprect;

	public string tempStr;

	[NonSerialized]
	public static int jifei_point = 2;

	public virtual void Start()
	{
		// The static controlphase would otherwise keep its value from an earlier scene load.
		controlphase = 0;
		unlockInfoWithLevel = new string[2] { "\n完全占领以下关卡解锁\n\n\n\n\n\n\n宝石解锁", "\n完全占领以下关卡解锁\n\n\n\n\n\n\n宝石解锁" };
		unlockInfoWithoutLevel = new string[2] { "\n\n\n\n\n\n\n\n\n\n\n\n2￥解锁", "\n\n\n\n\n\n\n\n\n\n\n\n2￥解锁" };
		// On desktop and editor builds, Update emulates touch input with the left mouse button.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			notonmob = false;
		}
		else
		{
			notonmob = true;
		}
		// maxBeatLevel ends as the highest index whose saved score is at least 100, or -1 if none
		// is. For example, scores 100, 40, 100 for levels 0 to 2 give 2.
		maxBeatLevel = -1;
		for (i = 0; i < maxLevel; i++)
		{
			if (PlayerPrefs.GetInt("occupyLevel" + i) >= 100)
			{
				maxBeatLevel = i;
			}
		}
		gunIconRect = gunIconZone.GetScreenRect();
		upgradeWithMoneyRect1 = upgradeWithMoneyBut1.GetScreenRect();
		upgradeWithMoneyRect2 = upgradeWithMoneyBut2.GetScreenRect();
		upgradeWithGemRect1 = upgradeWithGemBut1.GetScreenRect();
		upgradeWithGemRect2 = upgradeWithGemBut2.GetScreenRect();
		buyAmmoRect = buyAmmoBut.GetScreenRect();
		unlockWeaponRect = unlockWeaponBut.GetScreenRect();
		quitRect = quitBut.GetScreenRect();
		addGemRect = addGem.GetScreenRect();
		addMoneyRect = addMoney.GetScreenRect();
		gunIconScrollLength = gunData.Length - 1;
		iconCount = gunData.Length;
		// LoadPerf sizes the arrays from gunData and indexes gunIcon with the same indices, so
		// gunIcon needs at least gunData.Length entries.
		LoadPerf();
	}

	public virtual void Update()
	{
		if (notonmob)
		{
			touchpoint = Input.mousePosition;
			// Canceled here means there is no mouse input this frame, and dealcontrol is skipped.
			touchphase = TouchPhase.Canceled;
			if (Input.GetMouseButton(0))
			{
				if (touchpoint == lasttouchpoint)
				{
					touchphase = TouchPhase.Stationary;
				}
				else
				{
					touchphase = TouchPhase.Moved;
				}
			}
			// Order matters: Down and Up are checked after the held test, so the frame a press
			// starts reports Began and the frame it releases reports Ended.
			if (Input.GetMouseButtonDown(0))
			{
				touchphase = TouchPhase.Began;
			}
			if (Input.GetMouseButtonUp(0))
			{
				touchphase = TouchPhase.Ended;
			}
			if (touchphase != TouchPhase.Canceled)
			{
				dealcontrol();
			}
			lasttouchpoint = touchpoint;
		}
		else if (Input.touchCount > 0)
		{
			touchpoint = Input.touches[0].position;
			touchphase = Input.touches[0].phase;
			dealcontrol();
		}
		// RefleshGunInfo runs only when the rounded position changes, not on every frame of a
		// drag.
		gunIconSelect = (int)Mathf.Round(iconpos);
		if (gunIconSelect != lastGunIconSelect)
		{
			RefleshGunInfo(gunIconSelect);
			lastGunIconSelect = gunIconSelect;
		}
		if (!lastFrameInGunIconRect)
		{
			// When not dragging, iconpos eases toward the selected index, closing about 7 ×
			// deltaTime of the gap each frame. At 60 fps, 2.4 moves to about 2.35.
			iconpos = Mathf.Lerp(iconpos, gunIconSelect, Time.deltaTime * 7f);
		}
		// Weapons 0 and 1 never show the ammo purchase button, and weapon 0 also shows no ammo
		// text.
		if (gunIconSelect == 0)
		{
			RmbUpgradeAmmo.gameObject.active = false;
			ammoText.text = string.Empty;
		}
		else if (gunIconSelect == 1)
		{
			RmbUpgradeAmmo.gameObject.active = false;
		}
	}

	public virtual void LoadPerf()
	{
		money = PlayerPrefs.GetInt("money");
		gem = PlayerPrefs.GetInt("gem");
		// ExtraGem may be fractional. Its whole part is moved into gem and the remainder is kept,
		// so 2.75 adds 2 gems and stores 0.75.
		foo = PlayerPrefs.GetFloat("ExtraGem");
		if (!(foo < 1f))
		{
			i = (int)foo;
			PlayerPrefs.SetFloat("ExtraGem", foo - i);
			gem += i;
			PlayerPrefs.SetInt("gem", gem);
		}
		gunUpgrade1Level = new int[gunData.Length];
		gunUpgrade2Level = new int[gunData.Length];
		gunAmmo = new int[gunData.Length];
		gunHave = new int[gunData.Length];
		gunUpgrade1Level[0] = PlayerPrefs.GetInt("gunUpgrade1Level" + i);
		gunUpgrade2Level[0] = PlayerPrefs.GetInt("gunUpgrade1Level" + i);
		gunUpgrade1Level[1] = 9;
		gunUpgrade2Level[1] = 9;
		// The loop overwrites every slot with saved values; a missing key reads as 0. A gunHave
		// value other than 0 shows the real icon and hides the icon's child object, which is shown
		// otherwise.
		for (i = 0; i < gunData.Length; i++)
		{
			gunUpgrade1Level[i] = PlayerPrefs.GetInt("gunUpgrade1Level" + i);
			gunUpgrade2Level[i] = PlayerPrefs.GetInt("gunUpgrade2Level" + i);
			gunAmmo[i] = PlayerPrefs.GetInt("gunAmmo" + i);
			gunHave[i] = PlayerPrefs.GetInt("gunHave" + i);
			if (gunHave[i] != 0)
			{
				gunIcon[i].texture = gunData[i].icon;
				((WeaponIcon)gunIcon[i].GetComponent(typeof(WeaponIcon))).chield.active = false;
			}
			else
			{
				((WeaponIcon)gunIcon[i].GetComponent(typeof(WeaponIcon))).chield.active = true;
			}
		}
		RefleshMoney();
	}

	/// <summary>
	/// Builds zero-padded balance labels and then saves, so every call also persists the game
	/// state.
	/// </summary>
	public virtual void RefleshMoney()
	{
		moneyText.text = "金币:";
		// A "0" is added for each power 10^8 down to 10^1 that exceeds money. Money 1234 gets five
		// zeros, giving "000001234", and 0 gets eight zeros. Gems are padded the same way to four
		// digits, so 45 becomes "0045".
		for (i = 8; i > 0; i += -1)
		{
			if (!(Mathf.Pow(10f, i) <= money))
			{
				moneyText.text = moneyText.text + "0";
			}
		}
		moneyText.text = moneyText.text + money;
		gemText.text = "宝石:";
		for (i = 3; i > 0; i += -1)
		{
			if (!(Mathf.Pow(10f, i) <= gem))
			{
				gemText.text = gemText.text + "0";
			}
		}
		gemText.text = gemText.text + gem;
		SavePerf();
	}

	public virtual void SavePerf()
	{
		// Keys match the ones LoadPerf reads, with the weapon index appended to the per-weapon
		// names.
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetInt("gem", gem);
		for (i = 0; i < gunData.Length; i++)
		{
			PlayerPrefs.SetInt("gunUpgrade1Level" + i, gunUpgrade1Level[i]);
			PlayerPrefs.SetInt("gunUpgrade2Level" + i, gunUpgrade2Level[i]);
			PlayerPrefs.SetInt("gunAmmo" + i, gunAmmo[i]);
			PlayerPrefs.SetInt("gunHave" + i, gunHave[i]);
		}
		PlayerPrefs.Save();
	}

	public virtual void dealcontrol()
	{
		// Folds the phase into 1 = began, 2 = moved or stationary, 3 = ended, 0 = other. Only
		// Began activates buttons.
		touchphasetoint = 0;
		if (touchphase == TouchPhase.Began)
		{
			touchphasetoint = 1;
		}
		else if (touchphase == TouchPhase.Moved || touchphase == TouchPhase.Stationary)
		{
			touchphasetoint = 2;
		}
		else if (touchphase == TouchPhase.Ended)
		{
			touchphasetoint = 3;
		}
		if (touchphasetoint == 1)
		{
			// The tips popup is hidden on a new touch only when GlobalData.adwallBut is not set,
			// since the Unity object test fails for a missing object.
			if (GlobalData.adwallBut)
			{
				if (GlobalData.adwallBut.enabled && isingui(GlobalData.adwallBut))
				{
					MonoBehaviour.print("Free");
				}
			}
			else if (tips.active)
			{
				tips.SetActiveRecursively(false);
			}
		}
		// While poorBGroup is shown, it absorbs all input: a new touch hides it and nothing else
		// reacts that frame.
		if (poorBGroup.active)
		{
			if (touchphasetoint == 1)
			{
				poorBGroup.SetActiveRecursively(false);
			}
		}
		else if (isinguirect(gunIconRect))
		{
			if (lastFrameInGunIconRect)
			{
				// A vertical drag scrolls by the distance over screen height times
				// gunIconScrollSpeed. A 100 px drag on a 1000 px screen at speed 5 moves 0.5 icon.
				iconpos += (touchpoint.y - gunIconLastPos.y) / Screen.height * gunIconScrollSpeed;
				// Wraps past either end by iconCount. With 5 weapons, 4.6 becomes -0.4, which
				// rounds to 0, and -0.6 becomes 4.4, which rounds to 4.
				if (!(iconpos - 0.5f < gunIconScrollLength))
				{
					iconpos -= iconCount;
				}
				else if (!(iconpos + 0.5f >= 0f))
				{
					iconpos += iconCount;
				}
			}
			gunIconLastPos = touchpoint;
			if (touchphasetoint != 3)
			{
				lastFrameInGunIconRect = true;
			}
			else
			{
				lastFrameInGunIconRect = false;
			}
		}
		else
		{
			lastFrameInGunIconRect = false;
			// Outside the icon zone, only the first frame of a touch triggers buttons, so one tap
			// makes at most one purchase.
			if (touchphasetoint != 1)
			{
				return;
			}
			// These two paid buttons are tested before the else-if chain and do not stop it.
			if (isingui(RmbUpgrade) && RmbUpgrade.gameObject.active)
			{
				PayListener.instance.Pay(11, UpgradeCallback);
			}
			if (isingui(RmbUpgradeAmmo) && RmbUpgradeAmmo.gameObject.active)
			{
				PayListener.instance.Pay(12, EndLessAmmo);
			}
			if (isinguirect(upgradeWithMoneyRect1) && upgradeWithMoneyBut1.gameObject.active)
			{
				// Price arrays are indexed by the level being bought, hence level + 1. In each
				// Vector2, x is the money price and y the gem price; both are truncated to int
				// when subtracted.
				if (!(money < gunData[gunIconSelect].firstUpgradePrice[gunUpgrade1Level[gunIconSelect] + 1].x))
				{
					money = (int)(money - gunData[gunIconSelect].firstUpgradePrice[gunUpgrade1Level[gunIconSelect] + 1].x);
					gunUpgrade1Level[gunIconSelect] = gunUpgrade1Level[gunIconSelect] + 1;
					RefleshGunInfo(gunIconSelect);
					RefleshMoney();
					GlobalData.Play2DSound(1);
				}
				else
				{
					ShowTips("金钱不足");
					GlobalData.Play2DSound(0);
				}
			}
			else if (isinguirect(upgradeWithMoneyRect2) && upgradeWithMoneyBut2.gameObject.active)
			{
				if (!(money < gunData[gunIconSelect].secondUpgradePrice[gunUpgrade2Level[gunIconSelect] + 1].x))
				{
					money = (int)(money - gunData[gunIconSelect].secondUpgradePrice[gunUpgrade2Level[gunIconSelect] + 1].x);
					gunUpgrade2Level[gunIconSelect] = gunUpgrade2Level[gunIconSelect] + 1;
					RefleshGunInfo(gunIconSelect);
					RefleshMoney();
					GlobalData.Play2DSound(1);
				}
				else
				{
					ShowTips("金钱不足");
					GlobalData.Play2DSound(0);
				}
			}
			else if (isinguirect(upgradeWithGemRect1) && upgradeWithGemBut1.gameObject.active)
			{
				if (!(gem < gunData[gunIconSelect].firstUpgradePrice[gunUpgrade1Level[gunIconSelect] + 1].y))
				{
					gem = (int)(gem - gunData[gunIconSelect].firstUpgradePrice[gunUpgrade1Level[gunIconSelect] + 1].y);
					gunUpgrade1Level[gunIconSelect] = gunUpgrade1Level[gunIconSelect] + 1;
					RefleshGunInfo(gunIconSelect);
					RefleshMoney();
					GlobalData.Play2DSound(1);
				}
				else
				{
					ShowTips("宝石数量不足");
					GlobalData.Play2DSound(0);
				}
			}
			else if (isinguirect(upgradeWithGemRect2) && upgradeWithGemBut2.gameObject.active)
			{
				if (!(gem < gunData[gunIconSelect].secondUpgradePrice[gunUpgrade2Level[gunIconSelect] + 1].y))
				{
					gem = (int)(gem - gunData[gunIconSelect].secondUpgradePrice[gunUpgrade2Level[gunIconSelect] + 1].y);
					gunUpgrade2Level[gunIconSelect] = gunUpgrade2Level[gunIconSelect] + 1;
					RefleshGunInfo(gunIconSelect);
					RefleshMoney();
					GlobalData.Play2DSound(1);
				}
				else
				{
					ShowTips("宝石数量不足");
					GlobalData.Play2DSound(0);
				}
			}
			else if (isinguirect(buyAmmoRect) && buyAmmoBut.gameObject.active)
			{
				// Ammo is added and then capped at maxAmmo. For example, 25 + 10 with a maximum of
				// 30 stores 30.
				if (money >= gunData[gunIconSelect].ammoPrice)
				{
					money -= gunData[gunIconSelect].ammoPrice;
					gunAmmo[gunIconSelect] = gunAmmo[gunIconSelect] + gunData[gunIconSelect].ammoAmount;
					if (gunAmmo[gunIconSelect] > gunData[gunIconSelect].maxAmmo)
					{
						gunAmmo[gunIconSelect] = gunData[gunIconSelect].maxAmmo;
					}
					RefleshGunInfo(gunIconSelect);
					RefleshMoney();
					GlobalData.Play2DSound(1);
				}
				else
				{
					ShowTips("金钱不足");
					GlobalData.Play2DSound(0);
				}
			}
			else if (isingui(unlockWeaponBut) && unlockWeaponBut.gameObject.active)
			{
				if (!(gem < gunData[gunIconSelect].unlockNeed.y))
				{
					gem = (int)(gem - gunData[gunIconSelect].unlockNeed.y);
					UnLockWeapon(gunIconSelect);
					RefleshGunInfo(gunIconSelect);
					RefleshMoney();
					GlobalData.Play2DSound(1);
				}
				else
				{
					ShowTips("宝石数量不足");
					GlobalData.Play2DSound(0);
				}
			}
			else
			{
				if (isingui(unlockByRMB) && unlockByRMB.gameObject.active)
				{
					PayListener.instance.Pay(13, popoutIAPWindow);
				}
				// Scene loads are preceded by SavePerf so the in-memory balances are written
				// first. PayMg.type is 0 for the money page and 1 for the gem page.
				if (isinguirect(quitRect))
				{
					SavePerf();
					Application.LoadLevel("levelselect");
					GlobalData.Play2DSound(0);
				}
				else if (isinguirect(addMoneyRect))
				{
					SavePerf();
					PayMg.type = 0;
					Application.LoadLevel("pay");
				}
				else if (isinguirect(addGemRect))
				{
					SavePerf();
					PayMg.type = 1;
					Application.LoadLevel("pay");
				}
			}
		}
	}

	public virtual void RefleshGunInfo(int index)
	{
		RmbUpgradeText.text = string.Empty;
		gunName.text = gunData[index].weaponName[GlobalData.langType];
		gunInfo.text = gunData[index].weaponInfo[GlobalData.langType];
		// unlockNeed.x is a level index, or -1 when there is none. The weapon unlocks for free
		// once maxBeatLevel reaches that index, even if never bought.
		if (gunData[index].unlockNeed.x != -1f && !(maxBeatLevel < gunData[index].unlockNeed.x))
		{
			gunHave[index] = 1;
			UnLockWeapon(index);
		}
		if (gunHave[index] != 0)
		{
			haveWeaponGroup.SetActiveRecursively(true);
			noWeaponGroup.SetActiveRecursively(false);
			string firstLevelText = ((gunUpgrade1Level[index] != 9) ? (gunUpgrade1Level[index] + string.Empty) : "Max");
			string secondLevelText = ((gunUpgrade2Level[index] != 9) ? (gunUpgrade2Level[index] + string.Empty) : "Max");
			propName1.text = gunData[index].firstUpgradeName[GlobalData.langType] + " " + levelString[GlobalData.langType] + firstLevelText;
			propName2.text = gunData[index].secondUpgradeName[GlobalData.langType] + " " + levelString[GlobalData.langType] + secondLevelText;
			// Another upgrade exists while the level is below the last price index. The money
			// button appears only if the next money price is above 0, while the gem button is
			// always shown.
			if (gunUpgrade1Level[index] < gunData[index].firstUpgradePrice.Length - 1)
			{
				infoText1.text = string.Empty + gunData[index].firstUpgradeInfo[gunUpgrade1Level[index]] + " > " + gunData[index].firstUpgradeInfo[gunUpgrade1Level[index] + 1];
				if (!(gunData[index].firstUpgradePrice[gunUpgrade1Level[index] + 1].x <= 0f))
				{
					upgradeWithMoneyBut1.gameObject.SetActiveRecursively(true);
					upgradeWithMoneyButText1.text = string.Empty + gunData[index].firstUpgradePrice[gunUpgrade1Level[index] + 1].x;
				}
				else
				{
					upgradeWithMoneyBut1.gameObject.SetActiveRecursively(false);
				}
				upgradeWithGemBut1.gameObject.SetActiveRecursively(true);
				upgradeWithGemButText1.text = string.Empty + gunData[index].firstUpgradePrice[gunUpgrade1Level[index] + 1].y;
			}
			else
			{
				infoText1.text = gunData[index].firstUpgradeInfo[gunUpgrade1Level[index]] + string.Empty;
				upgradeWithMoneyBut1.gameObject.SetActiveRecursively(false);
				upgradeWithGemBut1.gameObject.SetActiveRecursively(false);
			}
			if (gunUpgrade2Level[index] < gunData[index].secondUpgradePrice.Length - 1)
			{
				infoText2.text = string.Empty + gunData[index].secondUpgradeInfo[gunUpgrade2Level[index]] + " > " + gunData[index].secondUpgradeInfo[gunUpgrade2Level[index] + 1];
				if (!(gunData[index].secondUpgradePrice[gunUpgrade2Level[index] + 1].x <= 0f))
				{
					upgradeWithMoneyBut2.gameObject.SetActiveRecursively(true);
					upgradeWithMoneyButText2.text = string.Empty + gunData[index].secondUpgradePrice[gunUpgrade2Level[index] + 1].x;
				}
				else
				{
					upgradeWithMoneyBut2.gameObject.SetActiveRecursively(false);
				}
				upgradeWithGemBut2.gameObject.SetActiveRecursively(true);
				upgradeWithGemButText2.text = string.Empty + gunData[index].secondUpgradePrice[gunUpgrade2Level[index] + 1].y;
			}
			else
			{
				infoText2.text = gunData[index].secondUpgradeInfo[gunUpgrade2Level[index]] + string.Empty;
				upgradeWithMoneyBut2.gameObject.SetActiveRecursively(false);
				upgradeWithGemBut2.gameObject.SetActiveRecursively(false);
			}
			// RmbUpgrade is hidden once both upgrades reach their last price index.
			if (gunUpgrade1Level[index] >= gunData[index].firstUpgradePrice.Length - 1 && gunUpgrade2Level[index] >= gunData[index].secondUpgradePrice.Length - 1)
			{
				RmbUpgrade.gameObject.SetActiveRecursively(false);
			}
			ammoText.color = Color.blue;
			buyAmmoButText.text = string.Empty + gunData[index].ammoPrice;
			buyAmmoButText2.text = "+" + gunData[index].ammoAmount;
			// There are three cases. Positive maxAmmo and ammo show a count, with the buy button
			// offered below the cap. A negative ammo or maxAmmo, such as -1 from EndLessAmmo,
			// shows MAX and hides both ammo purchases. Otherwise only the count is shown and the
			// buy button keeps its previous state.
			if (gunData[index].maxAmmo > 0 && gunAmmo[index] > 0)
			{
				ammoText.text = ammoString[GlobalData.langType] + ":  " + gunAmmo[index] + "/" + gunData[index].maxAmmo;
				if (gunAmmo[index] < gunData[index].maxAmmo && gunAmmo[index] > 0)
				{
					buyAmmoBut.gameObject.SetActiveRecursively(true);
				}
				else
				{
					buyAmmoBut.gameObject.SetActiveRecursively(false);
				}
			}
			else if (gunAmmo[index] < 0 || gunData[index].maxAmmo < 0)
			{
				ammoText.text = ammoString[GlobalData.langType] + ":  MAX！";
				buyAmmoBut.gameObject.SetActiveRecursively(false);
				RmbUpgradeAmmo.gameObject.SetActiveRecursively(false);
			}
			else
			{
				ammoText.text = ammoString[GlobalData.langType] + ":  " + gunAmmo[index] + "/" + gunData[index].maxAmmo;
			}
		}
		else
		{
			haveWeaponGroup.SetActiveRecursively(false);
			noWeaponGroup.SetActiveRecursively(true);
			// A locked weapon with an unlock level gets the gem unlock button and the level name
			// from levelData. Without one, it gets the paid unlock button. Positions are set in
			// viewport units.
			if (gunData[index].unlockNeed.x != -1f)
			{
				unlockWeaponBut.gameObject.active = true;
				unlockByRMB.gameObject.active = false;
				lockText.text = unlockInfoWithLevel[GlobalData.langType];
				lockText2.gameObject.active = true;
				lockText2.text = levelData[(int)gunData[index].unlockNeed.x].levelName[GlobalData.langType];
				Vector3 position = unlockWeaponBut.transform.position;
				position.y = 0.35f;
				unlockWeaponBut.transform.position = position;
			}
			else
			{
				if (index == 7)
				{
					jifei_point = 1;
				}
				else if (index == 8)
				{
					jifei_point = 2;
				}
				unlockWeaponBut.gameObject.active = false;
				unlockByRMB.gameObject.active = true;
				lockText.text = unlockInfoWithoutLevel[GlobalData.langType];
				lockText2.gameObject.active = false;
				Vector3 position = unlockByRMB.transform.position;
				position.y = 0.18f;
				unlockByRMB.transform.position = position;
			}
			unlockWeaponButText.text = string.Empty + gunData[index].unlockNeed.y;
		}
		if (gunHave[index] != 0)
		{
			gunIcon[index].texture = gunData[index].icon;
		}
		else
		{
			gunIcon[index].texture = gunData[index].lockIcon[GlobalData.langType];
		}
		// Counts the owned weapons for three achievements as integer percentages. Two owned
		// weapons report 40, 25 and 20.
		j = 0;
		for (i = 0; i < gunHave.Length; i++)
		{
			if (gunHave[i] != 0)
			{
				j++;
			}
		}
		if (j != 0)
		{
			GameCenterManager.ReportAchivement("AngryAllies_weapon_0", 100 * j / 5);
			GameCenterManager.ReportAchivement("AngryAllies_weapon_1", 100 * j / 8);
			GameCenterManager.ReportAchivement("AngryAllies_weapon_2", 100 * j / 10);
		}
	}

	/// <summary>
	/// On success, both upgrades are set to 9, the level shown as "Max", for the weapon selected
	/// when the callback runs.
	/// </summary>
	public virtual void UpgradeCallback(bool result)
	{
		if (result)
		{
			gunUpgrade1Level[gunIconSelect] = 9;
			gunUpgrade2Level[gunIconSelect] = 9;
			RefleshGunInfo(gunIconSelect);
			((TextControler)RmbUpgradeText.gameObject.GetComponent(typeof(TextControler))).enabled = false;
		}
		else
		{
			FailCallback();
		}
	}

	/// <summary>
	/// Same as the bool-only overload. index is ignored and gunIconSelect is used.
	/// </summary>
	public virtual void UpgradeCallback(int index, bool result)
	{
		if (result)
		{
			gunUpgrade1Level[gunIconSelect] = 9;
			gunUpgrade2Level[gunIconSelect] = 9;
			RefleshGunInfo(gunIconSelect);
			((TextControler)RmbUpgradeText.gameObject.GetComponent(typeof(TextControler))).enabled = false;
		}
		else
		{
			FailCallback();
		}
	}

	public virtual void EndLessAmmo(bool result)
	{
		if (result)
		{
			// -1 is the endless-ammo value that RefleshGunInfo shows as MAX.
			gunAmmo[gunIconSelect] = -1;
			RefleshGunInfo(gunIconSelect);
			RmbUpgradeAmmo.gameObject.active = false;
		}
		else
		{
			FailCallback();
		}
	}

	/// <summary>
	/// Same as the bool-only overload. index is ignored and gunIconSelect is used.
	/// </summary>
	public virtual void EndLessAmmo(int index, bool result)
	{
		if (result)
		{
			gunAmmo[gunIconSelect] = -1;
			RefleshGunInfo(gunIconSelect);
			RmbUpgradeAmmo.gameObject.active = false;
		}
		else
		{
			FailCallback();
		}
	}

	/// <summary>
	/// Marks the weapon owned and hides its icon's child object. It does not save; the next
	/// SavePerf does.
	/// </summary>
	public virtual void UnLockWeapon(int index)
	{
		gunHave[index] = 1;
		((WeaponIcon)gunIcon[index].GetComponent(typeof(WeaponIcon))).chield.active = false;
	}

	public virtual void FailCallback()
	{
		tips.SetActiveRecursively(true);
		tipsText.text = "支付失败";
	}

	public virtual void CancelCallback()
	{
		tips.SetActiveRecursively(true);
		tipsText.text = "取消操作";
	}

	/// <summary>
	/// On success, the state is saved before the level increments and unlock, so those reach
	/// PlayerPrefs only on the next save, such as a RefleshMoney call or leaving the scene.
	/// </summary>
	public virtual void popoutIAPWindow(bool result)
	{
		if (result)
		{
			SavePerf();
			gunUpgrade1Level[gunIconSelect] = gunUpgrade1Level[gunIconSelect] + 1;
			gunUpgrade2Level[gunIconSelect] = gunUpgrade2Level[gunIconSelect] + 1;
			UnLockWeapon(gunIconSelect);
			RefleshGunInfo(gunIconSelect);
			((TextControler)unlockByRMBText.gameObject.GetComponent(typeof(TextControler))).enabled = false;
		}
		else
		{
			FailCallback();
		}
	}

	/// <summary>
	/// Same as the bool-only overload. index is ignored and gunIconSelect is used.
	/// </summary>
	public virtual void popoutIAPWindow(int index, bool result)
	{
		if (result)
		{
			SavePerf();
			gunUpgrade1Level[gunIconSelect] = gunUpgrade1Level[gunIconSelect] + 1;
			gunUpgrade2Level[gunIconSelect] = gunUpgrade2Level[gunIconSelect] + 1;
			UnLockWeapon(gunIconSelect);
			RefleshGunInfo(gunIconSelect);
			((TextControler)unlockByRMBText.gameObject.GetComponent(typeof(TextControler))).enabled = false;
		}
		else
		{
			FailCallback();
		}
	}

	public virtual void ShowTips(string str)
	{
		// Saves before showing the message, so state is persisted even when a purchase fails.
		SavePerf();
		tips.SetActiveRecursively(true);
		tipsText.text = str;
	}

	/// <summary>
	/// Reads the element's current screen rect on each call, so it follows buttons that have moved
	/// since Start.
	/// </summary>
	public virtual bool isingui(GUIElement guitransform)
	{
		temprect = guitransform.GetScreenRect();
		return temprect.Contains(touchpoint);
	}

	public virtual bool isinguirect(Rect guirect)
	{
		return guirect.Contains(touchpoint);
	}

	/// <summary>
	/// Returns the offset from the touch to the rect's center, or zero when the touch is outside. A
	/// touch exactly at the center also returns zero.
	/// </summary>
	public virtual Vector3 isinguiwithpos(GUIElement guitransform)
	{
		temprect = guitransform.GetScreenRect();
		if (!temprect.Contains(touchpoint))
		{
			return Vector3.zero;
		}
		return new Vector3(temprect.x + temprect.width / 2f - touchpoint.x, temprect.y + temprect.height / 2f - touchpoint.y, 0f);
	}

	public virtual Vector3 isinguirectwithpos(Rect guirect)
	{
		if (!guirect.Contains(touchpoint))
		{
			return Vector3.zero;
		}
		return new Vector3(guirect.x + guirect.width / 2f - touchpoint.x, guirect.y + guirect.height / 2f - touchpoint.y, 0f);
	}

	/// <summary>
	/// Same offset as the methods above, but with no containment test.
	/// </summary>
	public virtual Vector3 inguipos(Rect guirect)
	{
		return new Vector3(guirect.x + guirect.width / 2f - touchpoint.x, guirect.y + guirect.height / 2f - touchpoint.y, 0f);
	}
}
