/*
 * Runs an options screen with sound, music, language and exit buttons. Each frame, Update turns
 * the mouse on desktop, or each touch on Android and iPhone, into a touchpoint and a TouchPhase,
 * then calls dealcontrol. dealcontrol acts only on a press that begins inside a button. Toggles
 * write to GlobalData and call refleshBut so the textures match, and OnDestroy saves sound, music
 * and language to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class OptionManager : MonoBehaviour
{
	public static int controlphase	=	0;

	public	bool	notonmob;
	public	Vector2	touchpoint;
	public	Vector2	lasttouchpoint;
	public	TouchPhase	touchphase;
	public	int	lasttouchcount;
	public	bool	didntmove;
	public	bool	lasttouchongui;
	public	int	touchphasetoint;

	public GUITexture butLanguage;
	public GUITexture butSound;
	public GUITexture butMusic;
	public GUITexture butexit;

	public Texture[] picLanguage;
	public Texture[] picDisable;
	public Texture[] picEnable;
	
	public int i;
	public float foo;
    public Rect temprect;
	public bool inGame=true;
    public bool isChangeActivity;

	// Use this for initialization
	void Start ()
	{	
		controlphase = 0;

 		// Android and iPhone read Input.touches, and every other platform, including the editor,
 		// uses the mouse.
 		if(((Application.platform == RuntimePlatform.Android)|(Application.platform == RuntimePlatform.IPhonePlayer)))
    		notonmob = false;
 		else 
    		notonmob = true;
				
		refleshBut();
	}
	
	// Update is called once per frame
	void Update ()
	{
        if(notonmob)
		{
			touchpoint= Input.mousePosition;
			// Canceled means no mouse activity this frame, and it is the only phase that skips
			// dealcontrol.
			touchphase = TouchPhase.Canceled;
			if(Input.GetMouseButton(0))
			{
				// Holding still gives Stationary and dragging gives Moved, compared with last
				// frame's position saved at the end of Update.
				if(touchpoint == lasttouchpoint)
					touchphase = TouchPhase.Stationary;
				else
					touchphase = TouchPhase.Moved;
			}
			// The Down and Up checks run after the held check, so they override it on the frame
			// the button changes.
			if(Input.GetMouseButtonDown(0))
				touchphase = TouchPhase.Began;
			if(Input.GetMouseButtonUp(0))
				touchphase = TouchPhase.Ended;
			
			if(touchphase != TouchPhase.Canceled)
				dealcontrol();
				
			lasttouchpoint = touchpoint;
		}
		else if(Input.touchCount > 0)
		{
			
			// Each touch is handled in turn, so two fingers starting on buttons in one frame
			// trigger two actions.
			for(i=0;i<Input.touches.Length;++i)
			{
				touchpoint = Input.touches[i].position;
				touchphase = Input.touches[i].phase;
				dealcontrol();	
			}
		}		
	}
	
	void OnDestroy()
	{
		if(GlobalData.enableSound)
			PlayerPrefs.SetInt("enableSound",1);
		else
			PlayerPrefs.SetInt("enableSound",0);
		if(GlobalData.enableMusic)
			PlayerPrefs.SetInt("enableMusic",1);
		else
			PlayerPrefs.SetInt("enableMusic",0);
				
		PlayerPrefs.SetInt("langType",GlobalData.langType);
	}

	void dealcontrol()
	{
		
		// Maps Began to 1, Moved or Stationary to 2, Ended to 3 and anything else to 0; only 1
		// reaches the buttons.
		touchphasetoint = 0;
		if(touchphase == TouchPhase.Began)
		{
			touchphasetoint = 1;
		}
		else if(touchphase == TouchPhase.Moved || touchphase == TouchPhase.Stationary)
		{
			touchphasetoint =2;
		}			
		else if(touchphase == TouchPhase.Ended)
		{
			touchphasetoint = 3;
		}		

		if(touchphasetoint == 1)
			if(isingui(butSound))
            {
				GlobalData.enableSound=!GlobalData.enableSound;
                refleshBut();
                GlobalData.Play2DSound(0);
            }
			else if(isingui(butMusic))
            {
				if(GlobalData.enableMusic)
				{
					GlobalData.EnableMusic(false);
				}
				else
				{
					GlobalData.EnableMusic(true);
				}
                refleshBut();
				GlobalData.Play2DSound(0);
            }
			else if(isingui(butLanguage))
			{
				// Any value other than 0 becomes 0 and 0 becomes 1, so langType ends as 0 or 1,
				// and reloading the scene redraws everything in that language.
				if(GlobalData.langType != 0)
				{
				    GlobalData.langType = 0;
				}
				else
				{
				    GlobalData.langType = 1;
				}
				Application.LoadLevel(Application.loadedLevel);
				GlobalData.Play2DSound(0);
			}
			else if(isingui(butexit))
			{
				Application.LoadLevel("menu");
				GlobalData.Play2DSound(0);
			}
	}
		
	IEnumerator WaitAndPrint(float waitTime) {
     yield return new WaitForSeconds(waitTime);
     print("WaitAndPrint " + Time.time);
 }
    
 	void OnApplicationPause()
	{
		StartCoroutine(WaitAndPrint(1f));
	}
	
	void refleshBut()
	{
		
		// Textures are indexed by langType, so each picture array needs an entry for every
		// langType value in use.
		if(GlobalData.enableSound)
			butSound.texture = picEnable[GlobalData.langType];
		else
			butSound.texture = picDisable[GlobalData.langType];
		
		if(GlobalData.enableMusic)
			butMusic.texture = picEnable[GlobalData.langType];
		else
			butMusic.texture = picDisable[GlobalData.langType];
		
		butLanguage.texture = picLanguage[GlobalData.langType];
	}
	
    bool isingui(GUIElement guitransform)
    {
        temprect = guitransform.GetScreenRect();
        return temprect.Contains(touchpoint);
    }	
	
	bool isinguirect(Rect guirect)
    {
        return guirect.Contains(touchpoint);
    }
	
	/// <summary>
	/// Returns the offset from the touch to the button centre, or zero outside it. For a rect with
	/// x=100 and width=50, the centre is at 125, so a touch at x=120 gives 5.
	/// </summary>
	Vector3 isinguiwithpos(GUIElement guitransform)
	{
        temprect = guitransform.GetScreenRect();
        if(temprect.Contains(touchpoint))
		  return new Vector3(temprect.x+temprect.width/2-touchpoint.x,temprect.y+temprect.height/2-touchpoint.y,0);
        else
		  return Vector3.zero;
	}
	
	Vector3 isinguirectwithpos(Rect guirect)
	{
        if(guirect.Contains(touchpoint))
		  return new Vector3(guirect.x+guirect.width/2-touchpoint.x,guirect.y+guirect.height/2-touchpoint.y,0);
        else
		  return Vector3.zero;
	}
	
	Vector3 inguipos(Rect guirect)
	{
		  return new Vector3(guirect.x+guirect.width/2-touchpoint.x,guirect.y+guirect.height/2-touchpoint.y,0);
	}
}
