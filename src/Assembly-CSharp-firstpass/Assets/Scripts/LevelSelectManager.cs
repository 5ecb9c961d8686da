/*
 * Runs the level select screen. Start loads each level's occupy percentage, reports how many
 * levels are complete, caches button rectangles, restores the last level, fills in the level and
 * mode texts and grants any pending area award. Update turns mouse or touch input into touchpoint
 * and touchphase for dealcontrol, eases the map toward the current level's position and shows the
 * play or lock-pay button according to tempbol. dealcontrol handles a press in priority order:
 * help pages, mode group, wait group, award group, then the level arrows, play, purchase, upgrade,
 * exit and survival buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelSelectManager : MonoBehaviour
{
	/// <summary>
	/// Indexed by curLevel from 0 to maxLevel, as are diffTexture and mapPos, so each needs at
	/// least maxLevel + 1 entries.
	/// </summary>
	public LevelDiffData[] levelData;
	[NonSerialized]
	public static int curLevel = 0;
	/// <summary>
	/// Highest level index; the plus and minus arrows wrap between 0 and this value.
	/// </summary>
	public int maxLevel = 9;
	public int curMode = 0;
	/// <summary>
	/// Occupy percentage per level, loaded in Start and capped at 100; a level at 100 counts as
	/// fully taken.
	/// </summary>
	public int[] occupyLevel;
	public Texture[] diffTexture;
	public GameObject levelUnlockGroup;
	public GameObject levelLockGroup;
	public GameObject modeGroup;
	public GameObject awardGroup;
	public GameObject waitGroup;
	public GUITexture UnlockPay;
	public GUITexture LockPay;
	public GUIText levelText;
	public GUIText modeText;
	public GUIText buyText;
	public GUITexture levelPlusBut;
	public GUITexture levelMinuBut;
	public GUITexture[] modeBut;
	public GUITexture playBut;
	public GUITextureFadeOut playButSpt;
	public GUITexture lockBut;
	public GUITextureFadeOut lockButSpt;
	public GUITexture toupgradeBut;
	public Transform mapTF;
	public Vector2[] mapPos;
	public GUITexture diffGUI;
	public GUIText[] modeInfo;
	public Vector3[] playButPos;
	public GUITexture exitBut;
	public GUIText occupyInfo;
	public GUITexture survBut;
	public GUIText awardText;
	public GUITexture helpShower;
	public int helpIndex;
	public Texture[] helpPage1;
	public Texture[] helpPage2;
	public GUITexture loadingPage;
	public GUITexture loadingPageWithGem;
	[NonSerialized]
	public static int controlphase = 0;
	public bool notonmob = false;
	public Vector2 touchpoint;
	public Vector2 lasttouchpoint;
	public TouchPhase touchphase;
	public int lasttouchcount = 0;
	public bool didntmove = false;
	public bool lasttouchongui = false;
	public int touchphasetoint = 0;
	/// <summary>
	/// Each of these two-entry text arrays is indexed by GlobalData.langType: 0 for English, 1 for
	/// Chinese.
	/// </summary>
	public string[] occupy = new string[]
	{
		"■OCCUPY\n",
		"■占领度\n"
	};
	public string[] modeNameKillBegin = new string[]
	{
		"Kill\n",
		"击毁\n"
	};
	public string[] modeNameKillEnd = new string[]
	{
		" robots.",
		" 台机器人"
	};
	public string[] modeNameTimeBegin = new string[]
	{
		"Survive for\n",
		"生存\n"
	};
	public string[] modeNameTimeEnd = new string[]
	{
		" seconds.",
		" 秒"
	};
	public string[] modeNameRunBegin = new string[]
	{
		"Advance\n",
		"前进\n"
	};
	public string[] modeNameRunEnd = new string[]
	{
		" meters.",
		" 米"
	};
	/// <summary>
	/// Filled once in Start from the button textures' screen rects, unlike isingui, which reads the
	/// rect on every call.
	/// </summary>
	public Rect levelPlusRect;
	public Rect levelMinuRect;
	public Rect[] modeRect;
	public Rect playRect;
	public Rect toupgradeRect;
	public int i = 0;
	public int j = 0;
	/// <summary>
	/// Whether the current level may be played; CheckCurLevelCouldPlay sets it and Update reads it
	/// each frame to choose between the play and lock-pay buttons.
	/// </summary>
	public bool tempbol = false;
	public Rect temprect;
	public bool inGame = true;
	public bool isChangeActivity = false;
	public virtual void Start()
	{
		// On the first launch with no firstPlayer marker, money is set to 10000 and gems to 0.
		if (PlayerPrefs.GetString("firstPlayer") != "1")
		{
			PlayerPrefs.SetString("firstPlayer", "1");
			PlayerPrefs.SetInt("money", 10000);
			PlayerPrefs.SetInt("gem", 0);
		}
		LevelSelectManager.controlphase = 0;
		this.UnlockPay.active = false;
		this.LockPay.active = false;
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this.notonmob = false;
		}
		else
		{
			this.notonmob = true;
		}
		this.j = 0;
		// Eleven slots when maxLevel is 9; j counts the levels at or above 100.
		this.occupyLevel = new int[this.maxLevel + 1];
		this.i = 0;
		while (this.i < this.occupyLevel.Length)
		{
			this.occupyLevel[this.i] = PlayerPrefs.GetInt("occupyLevel" + this.i);
			if (this.occupyLevel[this.i] >= 100)
			{
				this.occupyLevel[this.i] = 100;
				this.j++;
			}
			this.i++;
		}
		if (this.j != 0)
		{
			// Integer division: with j = 3 completed levels, the three reports send 300, 60 and
			// 30.
			GameCenterManager.ReportAchivement("AngryAllies_stage_0x", 100 * this.j / 1);
			GameCenterManager.ReportAchivement("AngryAllies_stage_1x", 100 * this.j / 5);
			GameCenterManager.ReportAchivement("AngryAllies_stage_2x", 100 * this.j / 10);
		}
		// The survival button stays visible only when level 4 is fully occupied.
		if (this.occupyLevel[4] < 100)
		{
			this.survBut.gameObject.active = false;
		}
		this.levelPlusRect = this.levelPlusBut.GetScreenRect();
		this.levelMinuRect = this.levelMinuBut.GetScreenRect();
		this.modeRect = new Rect[this.modeBut.Length];
		this.i = 0;
		while (this.i < this.modeBut.Length)
		{
			this.modeRect[this.i] = this.modeBut[this.i].GetScreenRect();
			this.i++;
		}
		this.playRect = this.playBut.GetScreenRect();
		this.toupgradeRect = this.toupgradeBut.GetScreenRect();
		this.levelText.text = "Level : " + LevelSelectManager.curLevel;
		this.modeText.text = "Mode : " + this.curMode;
		// 0 is treated as unset, so the saved LastLevel is restored; this also happens when level
		// 0 had really been chosen.
		if (LevelSelectManager.curLevel == 0)
		{
			LevelSelectManager.curLevel = PlayerPrefs.GetInt("LastLevel");
		}
		// Places the map at the level position at once; Update eases it from here on. Assigning a
		// Vector2 sets z to 0, so z is put back to -10.
		this.mapTF.position = this.mapPos[LevelSelectManager.curLevel];
		Vector3 position = this.mapTF.position;
		position.z = -10f;
		this.mapTF.position = position;
		// Replaces the "Level : " text set above with the localized level name.
		this.levelText.text = this.levelData[LevelSelectManager.curLevel].levelName[GlobalData.langType];
		this.diffGUI.texture = this.diffTexture[LevelSelectManager.curLevel];
		this.modeInfo[0].text = string.Concat(new object[]
		{
			this.modeNameKillBegin[GlobalData.langType],
			this.levelData[LevelSelectManager.curLevel].killModeTotal,
			this.modeNameKillEnd[GlobalData.langType]
		});
		this.modeInfo[1].text = string.Concat(new object[]
		{
			this.modeNameRunBegin[GlobalData.langType],
			this.levelData[LevelSelectManager.curLevel].runModeTotal,
			this.modeNameRunEnd[GlobalData.langType]
		});
		this.modeInfo[2].text = string.Concat(new object[]
		{
			this.modeNameTimeBegin[GlobalData.langType],
			this.levelData[LevelSelectManager.curLevel].survModeTotal,
			this.modeNameTimeEnd[GlobalData.langType]
		});
		this.occupyInfo.text = string.Concat(new object[]
		{
			this.occupy[GlobalData.langType],
			this.occupyLevel[LevelSelectManager.curLevel],
			"%"
		});
		// Runs only after curLevel is final, so tempbol and the lock groups match the level shown.
		this.CheckCurLevelCouldPlay();
		// The flag is cleared before the award is given, so the gems and weapon for the taken area
		// are added only once.
		if (PlayerPrefs.GetInt("lastGameTaveoverAnArea") != 0)
		{
			PlayerPrefs.SetInt("lastGameTaveoverAnArea", 0);
			this.awardGroup.SetActiveRecursively(true);
			this.i = PlayerPrefs.GetInt("lastGameTaveoverAreaNum");
			this.awardText.text = this.levelData[this.i].awardName[GlobalData.langType];
			PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + this.levelData[this.i].awardGem);
			PlayerPrefs.SetInt("gunHave" + this.levelData[this.i].awardWeapon, 1);
		}
		else
		{
			this.awardGroup.SetActiveRecursively(false);
		}
		// The two-page help is shown on the first visit only; presses in dealcontrol step through
		// the pages.
		if (PlayerPrefs.GetInt("RetardLookLevelTut") == 0)
		{
			PlayerPrefs.SetInt("RetardLookLevelTut", 1);
			this.helpShower.enabled = true;
			this.helpShower.texture = this.helpPage1[GlobalData.langType];
		}
	}
	public virtual void Update()
	{
		if (this.notonmob)
		{
			this.touchpoint = Input.mousePosition;
			this.touchphase = TouchPhase.Canceled;
			if (Input.GetMouseButton(0))
			{
				if (this.touchpoint == this.lasttouchpoint)
				{
					this.touchphase = TouchPhase.Stationary;
				}
				else
				{
					this.touchphase = TouchPhase.Moved;
				}
			}
			if (Input.GetMouseButtonDown(0))
			{
				this.touchphase = TouchPhase.Began;
			}
			if (Input.GetMouseButtonUp(0))
			{
				this.touchphase = TouchPhase.Ended;
			}
			if (this.touchphase != TouchPhase.Canceled)
			{
				this.dealcontrol();
			}
			this.lasttouchpoint = this.touchpoint;
		}
		else if (Input.touchCount > 0)
		{
			int touchIndex = 0;
			while (touchIndex < Input.touches.Length)
			{
				this.touchpoint = Input.touches[touchIndex].position;
				this.touchphase = Input.touches[touchIndex].phase;
				this.dealcontrol();
				touchIndex++;
			}
		}
		// The lerp factor is deltaTime * 10; at 60 fps that is about 0.17, so the map closes about
		// a sixth of the remaining gap each frame. Vector2.Lerp drops z, which the next lines
		// restore.
		this.mapTF.position = Vector2.Lerp(this.mapTF.position, this.mapPos[LevelSelectManager.curLevel], Time.deltaTime * 10f);
		Vector3 position = this.mapTF.position;
		position.z = -10f;
		this.mapTF.position = position;
		// Levels 1 and up without the all-unlocked flag follow tempbol: the play button if
		// playable, otherwise the lock-pay button. Level 0, or a game with every level unlocked,
		// always shows play.
		if (LevelSelectManager.curLevel >= 1 && !PlayerPrefs.GetString("UnLockAll").Equals("1"))
		{
			if (this.tempbol)
			{
				this.UnlockPay.active = false;
				this.LockPay.active = false;
				this.playBut.active = true;
				this.lockBut.active = false;
			}
			else
			{
				this.UnlockPay.active = false;
				this.LockPay.active = true;
				this.playBut.active = false;
				this.lockBut.active = false;
			}
		}
		else
		{
			this.UnlockPay.active = false;
			this.LockPay.active = false;
			this.playBut.active = true;
		}
	}
	public virtual void dealcontrol()
	{
		// Only Began presses act below; moves and releases set touchphasetoint but trigger
		// nothing.
		this.touchphasetoint = 0;
		if (this.touchphase == TouchPhase.Began)
		{
			this.touchphasetoint = 1;
		}
		else if (this.touchphase == TouchPhase.Moved || this.touchphase == TouchPhase.Stationary)
		{
			this.touchphasetoint = 2;
		}
		else if (this.touchphase == TouchPhase.Ended)
		{
			this.touchphasetoint = 3;
		}
		// Prints only when the global ad button exists, is enabled and was hit; the press still
		// goes on to the checks below.
		if (this.touchphasetoint == 1 && GlobalData.adwallBut && GlobalData.adwallBut.enabled && this.isingui(GlobalData.adwallBut))
		{
			print("Free");
		}
		if (this.touchphasetoint == 1)
		{
			// The help overlay takes the press first: the first press shows page 2 and the second
			// hides the overlay, and either way the press goes no further.
			if (this.helpShower.enabled)
			{
				if (this.helpIndex == 0)
				{
					this.helpShower.texture = this.helpPage2[GlobalData.langType];
					this.helpIndex = 1;
					return;
				}
				this.helpShower.enabled = false;
			}
			else if (this.modeGroup.active)
			{
				// A press on an active mode button starts that mode on the current level; a press
				// anywhere else closes the mode group.
				this.i = 0;
				while (this.i < this.modeRect.Length)
				{
					if (this.isinguirect(this.modeRect[this.i]) && this.modeBut[this.i].gameObject.active)
					{
						this.loadingPage.active = true;
						this.curMode = this.i;
						this.modeText.text = "Mode : " + this.curMode;
						GlobalData.curLevel = LevelSelectManager.curLevel;
						GlobalData.curMode = this.curMode;
						GlobalData.levelTextureType = this.levelData[LevelSelectManager.curLevel].levelTextureType;
						// The globals and LastLevel are set before LoadLevel, and the lines after
						// LoadLevel still run in this call.
						PlayerPrefs.SetInt("LastLevel", LevelSelectManager.curLevel);
						Application.LoadLevel("maingame");
						if (SoundManager.instance)
						{
							SoundManager.instance.StopMusic();
						}
						GlobalData.Play2DSound(0);
						return;
					}
					this.i++;
				}
				this.modeGroup.SetActiveRecursively(false);
				return;
			}
			else if (this.waitGroup.active)
			{
				this.waitGroup.SetActiveRecursively(false);
				return;
			}
			else if (this.awardGroup.active)
			{
				this.awardGroup.SetActiveRecursively(false);
				return;
			}
			else
			{
				if (this.isinguirect(this.levelPlusRect))
				{
					// The arrows wrap: plus from 9 goes to 0 and minus from 0 goes to 9 when
					// maxLevel is 9. The texts are rebuilt and the lock state is checked again.
					LevelSelectManager.curLevel++;
					if (LevelSelectManager.curLevel > this.maxLevel)
					{
						LevelSelectManager.curLevel = 0;
					}
					this.levelText.text = this.levelData[LevelSelectManager.curLevel].levelName[GlobalData.langType];
					this.diffGUI.texture = this.diffTexture[LevelSelectManager.curLevel];
					this.modeInfo[0].text = string.Concat(new object[]
					{
						this.modeNameKillBegin[GlobalData.langType],
						this.levelData[LevelSelectManager.curLevel].killModeTotal,
						this.modeNameKillEnd[GlobalData.langType]
					});
					this.modeInfo[1].text = string.Concat(new object[]
					{
						this.modeNameRunBegin[GlobalData.langType],
						this.levelData[LevelSelectManager.curLevel].runModeTotal,
						this.modeNameRunEnd[GlobalData.langType]
					});
					this.modeInfo[2].text = string.Concat(new object[]
					{
						this.modeNameTimeBegin[GlobalData.langType],
						this.levelData[LevelSelectManager.curLevel].survModeTotal,
						this.modeNameTimeEnd[GlobalData.langType]
					});
					this.occupyInfo.text = string.Concat(new object[]
					{
						this.occupy[GlobalData.langType],
						this.occupyLevel[LevelSelectManager.curLevel],
						"%"
					});
					this.CheckCurLevelCouldPlay();
					GlobalData.Play2DSound(0);
					return;
				}
				if (this.isinguirect(this.levelMinuRect))
				{
					LevelSelectManager.curLevel--;
					if (LevelSelectManager.curLevel < 0)
					{
						LevelSelectManager.curLevel = this.maxLevel;
					}
					this.levelText.text = this.levelData[LevelSelectManager.curLevel].levelName[GlobalData.langType];
					this.diffGUI.texture = this.diffTexture[LevelSelectManager.curLevel];
					this.modeInfo[0].text = string.Concat(new object[]
					{
						this.modeNameKillBegin[GlobalData.langType],
						this.levelData[LevelSelectManager.curLevel].killModeTotal,
						this.modeNameKillEnd[GlobalData.langType]
					});
					this.modeInfo[1].text = string.Concat(new object[]
					{
						this.modeNameRunBegin[GlobalData.langType],
						this.levelData[LevelSelectManager.curLevel].runModeTotal,
						this.modeNameRunEnd[GlobalData.langType]
					});
					this.modeInfo[2].text = string.Concat(new object[]
					{
						this.modeNameTimeBegin[GlobalData.langType],
						this.levelData[LevelSelectManager.curLevel].survModeTotal,
						this.modeNameTimeEnd[GlobalData.langType]
					});
					this.occupyInfo.text = string.Concat(new object[]
					{
						this.occupy[GlobalData.langType],
						this.occupyLevel[LevelSelectManager.curLevel],
						"%"
					});
					this.CheckCurLevelCouldPlay();
					GlobalData.Play2DSound(0);
					return;
				}
				if (this.playBut.gameObject.active && this.isingui(this.playBut))
				{
					this.modeGroup.SetActiveRecursively(true);
					GlobalData.Play2DSound(0);
					return;
				}
				// A hidden play button means the level is locked. From level 2 up without the
				// unlock flag, a press on the lock-pay button starts a purchase that reports back
				// to AllLevelCallback. Otherwise it shows the wait text and sets isChangeActivity.
				if (!this.playBut.gameObject.active && this.isingui(this.LockPay))
				{
					if (!PlayerPrefs.GetString("UnLockAll").Equals("1") && LevelSelectManager.curLevel >= 2)
					{
						PayListener.instance.Pay(0, new PayListener.OnPayResult(this.AllLevelCallback));
						return;
					}
					this.buyText.text = "请等候...";
					this.changeActivityStart();
					return;
				}
				else
				{
					if (this.isinguirect(this.toupgradeRect))
					{
						Application.LoadLevel("upgrade");
						GlobalData.Play2DSound(0);
						return;
					}
					if (this.isingui(this.exitBut))
					{
						Application.LoadLevel("menu");
						GlobalData.Play2DSound(0);
						return;
					}
					// Survival uses level 10 and mode 99 with a random texture type from 0 to 2,
					// because the integer Range excludes its maximum.
					if (this.isingui(this.survBut) && this.survBut.gameObject.active)
					{
						this.loadingPage.enabled = true;
						GlobalData.curLevel = 10;
						GlobalData.curMode = 99;
						GlobalData.levelTextureType = UnityEngine.Random.Range(0, 3);
						Application.LoadLevel("maingame");
						GlobalData.Play2DSound(0);
						if (SoundManager.instance)
						{
							SoundManager.instance.StopMusic();
						}
					}
					return;
				}
			}
		}
	}
	/// <summary>
	/// On success, stores the unlock flag and reloads this scene so Start rebuilds the lock state;
	/// on failure, only the message changes.
	/// </summary>
	public virtual void AllLevelCallback(bool result)
	{
		if (result)
		{
			PlayerPrefs.SetString("UnLockAll", "1");
			this.buyText.text = "您已购买全部关卡！";
			Application.LoadLevel("levelselect");
		}
		else
		{
			this.buyText.text = "购买付费关卡失败...";
		}
	}
	/// <summary>
	/// Handles the result the same way as the one-argument form; the index does not affect it.
	/// </summary>
	public virtual void AllLevelCallback(int index, bool result)
	{
		if (result)
		{
			PlayerPrefs.SetString("UnLockAll", "1");
			this.buyText.text = "您已购买全部关卡！";
			Application.LoadLevel("levelselect");
		}
		else
		{
			this.buyText.text = "购买付费关卡失败...";
		}
	}
	public virtual IEnumerator WaitAndPrint(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		print("WaitAndPrint " + Time.time);
	}
	public virtual void OnApplicationPause()
	{
		// Starts a coroutine that logs the time once one second has passed.
		this.StartCoroutine(this.WaitAndPrint(1f));
	}
	public virtual void changeActivityStart()
	{
		this.isChangeActivity = true;
	}
	public virtual void changeActivityfinish()
	{
		this.isChangeActivity = false;
	}
	/// <summary>
	/// Level 0 is always playable. Levels 1 and 2 need the level before them at 100 occupy, and
	/// level 3 and up need the unlock flag; for example, level 2 with occupyLevel[1] = 80 is
	/// locked. A playable level also closes the mode group, and the lock group is toggled with
	/// SetActive on its root only.
	/// </summary>
	public virtual void CheckCurLevelCouldPlay()
	{
		if (LevelSelectManager.curLevel == 0)
		{
			this.tempbol = true;
		}
		else if (LevelSelectManager.curLevel == 1 || LevelSelectManager.curLevel == 2)
		{
			if (this.occupyLevel[LevelSelectManager.curLevel - 1] >= 100)
			{
				this.tempbol = true;
			}
			else
			{
				this.tempbol = false;
			}
		}
		else if (PlayerPrefs.GetString("UnLockAll").Equals("1"))
		{
			this.tempbol = true;
		}
		else
		{
			this.tempbol = false;
		}
		if (this.tempbol)
		{
			this.levelUnlockGroup.SetActiveRecursively(true);
			this.levelLockGroup.SetActive(false);
			this.modeGroup.SetActiveRecursively(false);
			return;
		}
		this.levelUnlockGroup.SetActiveRecursively(false);
		this.levelLockGroup.SetActive(true);
	}
	/// <summary>
	/// Reads the element's screen rect on every call and keeps it in temprect.
	/// </summary>
	public virtual bool isingui(GUIElement guitransform)
	{
		this.temprect = guitransform.GetScreenRect();
		return this.temprect.Contains(this.touchpoint);
	}
	public virtual bool isinguirect(Rect guirect)
	{
		return guirect.Contains(this.touchpoint);
	}
	/// <summary>
	/// Returns the offset from the touch to the rect centre, or zero when the touch is outside; a
	/// touch exactly at the centre also gives zero.
	/// </summary>
	public virtual Vector3 isinguiwithpos(GUIElement guitransform)
	{
		this.temprect = guitransform.GetScreenRect();
		if (!this.temprect.Contains(this.touchpoint))
		{
			return Vector3.zero;
		}
		return new Vector3(this.temprect.x + this.temprect.width / 2f - this.touchpoint.x, this.temprect.y + this.temprect.height / 2f - this.touchpoint.y, 0f);
	}
	public virtual Vector3 isinguirectwithpos(Rect guirect)
	{
		if (!guirect.Contains(this.touchpoint))
		{
			return Vector3.zero;
		}
		return new Vector3(guirect.x + guirect.width / 2f - this.touchpoint.x, guirect.y + guirect.height / 2f - this.touchpoint.y, 0f);
	}
	public virtual Vector3 inguipos(Rect guirect)
	{
		return new Vector3(guirect.x + guirect.width / 2f - this.touchpoint.x, guirect.y + guirect.height / 2f - this.touchpoint.y, 0f);
	}
	public virtual void Main()
	{
	}
}
