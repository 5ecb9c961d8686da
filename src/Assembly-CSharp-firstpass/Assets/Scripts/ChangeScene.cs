/*
 * On start, writes first-run defaults to PlayerPrefs when the FirstVision value is 0, then loads
 * the menu scene either way. The defaults are upgrade levels and ammo for each gun, money, gems,
 * three owned guns and a language. Each frame Update turns mouse or touch input into a shared
 * touchpoint and touchphase and passes them to dealcontrol. dealcontrol runs a two-step flow: a
 * press on the English or Chinese button stores the language and swaps the language group for the
 * welcome group, and a later press loads the menu.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeScene : MonoBehaviour
{
	/// <summary>
	/// Starting ammo per gun slot; Start reads indices 0 through 9, so on a first launch this array
	/// needs at least ten entries or Start throws.
	/// </summary>
	public int[] intiAmmo;
	public string thankYouText;
	public bool testonmac = false;
	/// <summary>
	/// 0 while the language is being chosen, 1 after a language button was pressed; dealcontrol
	/// branches on it.
	/// </summary>
	public int controlPhase = 0;
	/// <summary>
	/// True on any platform other than Android or iPhone, which sends Update down the mouse path.
	/// </summary>
	public bool notonmob = false;
	public Vector2 touchpoint;
	public Vector2 lasttouchpoint;
	public TouchPhase touchphase;
	public int lasttouchcount = 0;
	public bool didntmove = false;
	public bool lasttouchongui = false;
	/// <summary>
	/// Collapsed phase used by dealcontrol: 1 for began, 2 for moved or stationary, 3 for ended, 0
	/// for anything else.
	/// </summary>
	public int touchphasetoint = 0;
	public GUIElement englishBut;
	public GUIElement chineseBut;
	public GameObject langSelectGroup;
	public GameObject welcomeGroup;
	public int i = 0;
	public float foo = 0f;
	public Rect temprect;
	public virtual void Start()
	{
		this.controlPhase = 0;
		// A stored 0, which is also the default for a missing key, marks a first launch.
		this.foo = PlayerPrefs.GetFloat("FirstVision", 0f);
		if (this.foo == 0f)
		{
			PlayerPrefs.SetFloat("FirstVision", 1f);
			this.i = 0;
			// Writes gunUpgrade1Level0..9, gunUpgrade2Level0..9 and gunAmmo0..9; for example,
			// gunAmmo3 takes intiAmmo[3].
			while (this.i < 10)
			{
				PlayerPrefs.SetInt("gunUpgrade1Level" + this.i, 0);
				PlayerPrefs.SetInt("gunUpgrade2Level" + this.i, 0);
				PlayerPrefs.SetInt("gunAmmo" + this.i, this.intiAmmo[this.i]);
				this.i++;
			}
			PlayerPrefs.SetInt("money", 1000);
			PlayerPrefs.SetInt("gem", 10);
			PlayerPrefs.SetInt("gunHave0", 1);
			PlayerPrefs.SetInt("gunHave1", 1);
			PlayerPrefs.SetInt("gunHave2", 1);
			PlayerPrefs.SetInt("langType", 1);
			Application.LoadLevel("menu");
		}
		else
		{
			Application.LoadLevel("menu");
		}
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this.notonmob = false;
		}
		else
		{
			this.notonmob = true;
		}
	}
	public virtual void Update()
	{
		if (this.notonmob)
		{
			// The mouse stands in for a touch: Canceled means no button activity and skips
			// dealcontrol. A held button gives Stationary or Moved, and the down and up checks
			// come after so they override it.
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
			// Saved every frame, with or without a button, so the Stationary test compares
			// consecutive frames.
			this.lasttouchpoint = this.touchpoint;
		}
		else
		{
			if (Input.touchCount > 0)
			{
				this.i = 0;
				// Each touch overwrites touchpoint and touchphase before its own dealcontrol call,
				// so several fingers are handled one after another.
				while (this.i < Input.touches.Length)
				{
					this.touchpoint = Input.touches[this.i].position;
					this.touchphase = Input.touches[this.i].phase;
					this.dealcontrol();
					this.i++;
				}
			}
		}
	}
	public virtual void dealcontrol()
	{
		this.touchphasetoint = 0;
		if (this.touchphase == TouchPhase.Began)
		{
			this.touchphasetoint = 1;
		}
		else
		{
			if (this.touchphase == TouchPhase.Moved || this.touchphase == TouchPhase.Stationary)
			{
				this.touchphasetoint = 2;
			}
			else
			{
				if (this.touchphase == TouchPhase.Ended)
				{
					this.touchphasetoint = 3;
				}
			}
		}
		if (this.controlPhase == 0)
		{
			// Only a touch that is beginning counts; holding or releasing over a button does
			// nothing.
			if (this.touchphasetoint == 1)
			{
				if (this.isingui(this.englishBut))
				{
					GlobalData.langType = 0;
					this.controlPhase = 1;
					this.welcomeGroup.SetActiveRecursively(true);
					this.langSelectGroup.SetActiveRecursively(false);
					// Stored so later launches keep the choice; GlobalData.langType indexes the
					// two-entry text arrays, 0 English and 1 Chinese.
					PlayerPrefs.SetInt("langType", 0);
				}
				else
				{
					if (this.isingui(this.chineseBut))
					{
						GlobalData.langType = 1;
						this.controlPhase = 1;
						this.welcomeGroup.SetActiveRecursively(true);
						this.langSelectGroup.SetActiveRecursively(false);
						PlayerPrefs.SetInt("langType", 1);
					}
				}
			}
		}
		else if (this.controlPhase == 1)
		{
			if (this.touchphasetoint == 1)
			{
				// In phase 1, any new touch anywhere on the screen loads the menu.
				Application.LoadLevel("menu");
			}
		}
	}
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
	/// Returns the offset from the touch to the rect centre, or zero outside it. For example, a
	/// rect at x 100 with width 40 and a touch at x 110 gives 100 + 20 - 110 = 10.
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
