/*
 * Turns player input into per-frame control states and runs the in-game menus. Each Update clears
 * the button states, then feeds the mouse (with keyboard) on desktop, or every touch on Android
 * and iPhone, through dealcontrol. Button states use 0 for none, 1 for began, 2 for held and 3 for
 * ended, and shootDir holds an aim offset; all are left in public fields for the rest of the
 * frame. The static controlphase decides which on-screen elements respond, and Time.timeScale
 * freezes or slows play while a menu is open. LateUpdate animates the weapon panel and leaves the
 * weapon phases, and payment callbacks refill the shield or start a revive that clears enemies.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The rects for the control buttons are cached once in Start, so hit tests use the layout as it
/// was at startup. Only isingui reads a rect fresh on each call.
/// </summary>
[System.Serializable]
public class GuiManager : MonoBehaviour
{
    public Player player;
    public GameManager manager;
    /// <summary>
    /// Index into controlButSets. 0 is the left/right/jump layout with a fire pad, and 1 is the
    /// move-pad layout whose fields carry the retard_ prefix. For any other value Start activates
    /// the set but caches no button rects.
    /// </summary>
    public int controlButSetType;
    public GameObject[] controlButSets;
    public GUITexture leftButGUI;
    public GUITexture leftButLargerGUI;
    /// <summary>
    /// Taken from leftButLargerGUI rather than leftButGUI, so the touch area is the larger texture.
    /// rightButRect works the same way.
    /// </summary>
    public Rect leftButRect;
    public TextureControler leftButSpt;
    public GUITexture rightButGUI;
    public GUITexture rightButLargerGUI;
    public Rect rightButRect;
    public TextureControler rightButSpt;
    public GUITexture jumpButGUI;
    public Rect jumpButRect;
    public TextureControler jumpButSpt;
    /// <summary>
    /// Holds the per-frame state 0 to 3. Update resets it to 0, so it only reflects input seen in
    /// the current frame.
    /// </summary>
    public int leftBut;
    public int rightBut;
    public int jumpBut;
    public GUITexture firePadGUI;
    public GUITexture firePadBigGUI;
    public Rect firePadRect;
    /// <summary>
    /// The touch position minus the pad centre, in screen pixels and not normalized. For a pad with
    /// x=100, y=50 and size 200x200, the centre is (200,150). A touch at (260,150) gives inguipos
    /// (-60,0,0), which becomes (60,0,0) here.
    /// </summary>
    public Vector3 shootDir;
    public GUITexture changeWeaponButGUI;
    public Rect changeWeaponButRect;
    public TextureControler changeWeaponButSpt;
    public int changeWeaponBut;
    public GUITexture retard_movePadGUI;
    public Rect retard_movePadRect;
    public GUITexture retard_fireButGUI;
    public Rect retard_fireButRect;
    public int retard_fireBut;
    public TextureControler retard_fireButSpt;
    public GUITexture retard_jumpButGUI;
    public Rect retard_jumpButRect;
    public int retard_jumpBut;
    public TextureControler retard_jumpButSpt;
    public GUITexture retard_changeWeaponButGUI;
    public Rect retard_changeWeaponButRect;
    public TextureControler retard_changeWeaponButSpt;
    public int retard_changeWeaponBut;
    [System.NonSerialized]
    public static float weaponButFlyRate;
    public GameObject weaponGroup;
    public GUITexture[] weaponSelectGUI;
    public TextureControler[] weaponSelectSpt;
    public stupidFlyingWeaponBut[] weaponSelectButSpt;
    /// <summary>
    /// Parallel to weaponSelectGUI. Entry i is the gun index passed to Player.UseThisGun when slot
    /// i is tapped.
    /// </summary>
    public int[] weaponSelectIndex;
    public GameObject pauseGroup;
    public GUITexture resumeGUI;
    public TextureControler resumeSpt;
    public GUITexture exitGUI;
    public TextureControler exitSpt;
    public GameObject ReviveGroup;
    public GUITexture closeGUI;
    public TextureControler closeSpt;
    public GUITexture returnGUI;
    public TextureControler returnSpt;
    public GUITexture reviveGUI;
    public TextureControler reviveSpt;
    public GameObject exitConfirmGroup;
    public GUITexture exitYesGUI;
    public TextureControler exitYesSpt;
    public GUITexture exitNoGUI;
    public TextureControler exitNoSpt;
    public GUITexture pauseButGUI;
    public Rect pauseButRect;
    public TextureControler pauseButSpt;
    public int pauseBut;
    public GameObject pauseBG;
    public Transform pauseButsTF;
    public GUIText winTitle;
    public GUIText winText;
    public GUITexture loading;
    public GUITexture loadingWithGem;
    [System.NonSerialized]
    public static int controlphase;
    /// <summary>
    /// True on every platform except Android and iPhone, which selects the mouse-and-keyboard path
    /// in Update.
    /// </summary>
    public bool notonmob;
    public Vector2 touchpoint;
    public Vector2 lasttouchpoint;
    /// <summary>
    /// On desktop this phase is built from the mouse buttons. Canceled means no button activity
    /// this frame, and dealcontrol is skipped.
    /// </summary>
    public TouchPhase touchphase;
    public int lasttouchcount;
    public bool didntmove;
    public bool lasttouchongui;
    /// <summary>
    /// Set by dealcontrol: 0 for none or canceled, 1 for Began, 2 for Moved or Stationary, 3 for
    /// Ended.
    /// </summary>
    public int touchphasetoint;
    public float screenx;
    public float screeny;
    /// <summary>
    /// Tutorial overlay with two pages. While it is enabled, every tap is spent paging or closing
    /// it.
    /// </summary>
    public GUITexture helpShower;
    public int helpIndex;
    public Texture[] helpPage1;
    public Texture[] helpPage2;
    public int i;
    public float foo;
    /// <summary>
    /// Scratch rect overwritten by isingui and isinguiwithpos.
    /// </summary>
    public Rect temprect;
    public GameObject[] EnemyGobj;
    public GameObject[] EnemyBulletGobj;
    public GameObject[] CannonBallGobj;
    public bool inGame;
    public bool isChangeActivity;
    /// <summary>
    /// Shield-refill purchase dialog. It is opened by tapping isBtn and answered with yesBtn or
    /// noBtn, all handled in touchIs.
    /// </summary>
    public GameObject confirm;
    public GUITexture isBtn;
    public GUITexture yesBtn;
    public GUITexture noBtn;
    public GUIText confirm_text;
    private Rect isRect;
    private Rect yesRect;
    private Rect noRect;
    public PlayerStat playerStat;

    public GuiManager() { inGame = true; }
    public virtual void Start()
    {
        // Any non-mobile platform uses mouse and keyboard input.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            notonmob = false;
        else
            notonmob = true;
        screenx = Screen.width;
        screeny = Screen.height;
        // Needed because controlphase is static and may hold a menu phase from an earlier scene.
        controlphase = Common.FIGHT_STATS;
        controlButSetType = GlobalData.controlType;
        // GlobalData.controlType must be a valid index into controlButSets.
        controlButSets[controlButSetType].SetActiveRecursively(true);
        if (controlButSetType == 0) {
            leftButRect = leftButLargerGUI.GetScreenRect();
            rightButRect = rightButLargerGUI.GetScreenRect();
            jumpButRect = jumpButGUI.GetScreenRect();
            firePadRect = firePadBigGUI.GetScreenRect();
            changeWeaponButRect = changeWeaponButGUI.GetScreenRect();
        }
        else {
            if (controlButSetType == 1) {
                retard_movePadRect = retard_movePadGUI.GetScreenRect();
                retard_fireButRect = retard_fireButGUI.GetScreenRect();
                retard_jumpButRect = retard_jumpButGUI.GetScreenRect();
                retard_changeWeaponButRect = retard_changeWeaponButGUI.GetScreenRect();
            }
        }
        pauseButRect = pauseButGUI.GetScreenRect();
        // GetInt returns 0 when the key is missing, so the tutorial shows only on first play, and
        // the key is set at once. The time scale nearly freezes the game until dealcontrol closes
        // the second page.
        if (PlayerPrefs.GetInt("RetardLookPlayTut") == 0) {
            PlayerPrefs.SetInt("RetardLookPlayTut", 1);
            helpShower.enabled = true;
            // Both help page arrays are indexed by GlobalData.langType and need an entry for each
            // language.
            helpShower.texture = helpPage1[GlobalData.langType];
            Time.timeScale = 0.0001f;
        }
        // Rects for the purchase dialog, used by touchIs.
        isRect = isBtn.GetScreenRect();
        yesRect = yesBtn.GetScreenRect();
        noRect = noBtn.GetScreenRect();
    }

    public virtual void Update()
    {
        // Runs before the states are cleared and before dealcontrol. If it opens the purchase
        // dialog it changes controlphase to a phase dealcontrol does not handle, so the same tap
        // is not also read as a game control.
        touchIs();
        // States are cleared each frame, so a button the input does not reach this frame reads 0.
        // Only the fields of the active layout are cleared.
        if (controlButSetType == 0) {
            leftBut = 0;
            rightBut = 0;
            jumpBut = 0;
            changeWeaponBut = 0;
        }
        else {
            if (controlButSetType == 1) {
                retard_fireBut = 0;
                retard_jumpBut = 0;
                retard_changeWeaponBut = 0;
            }
        }
        shootDir = Vector3.zero;
        pauseBut = 0;
        // Builds a touch phase from the mouse. Holding the button still gives Stationary and
        // moving it gives Moved. Pressing this frame gives Began, and releasing gives Ended, each
        // overriding the earlier checks.
        if (notonmob) {
            touchpoint = Input.mousePosition;
            touchphase = TouchPhase.Canceled;
            if (Input.GetMouseButton(0)) {
                if (touchpoint == lasttouchpoint) {
                    touchphase = TouchPhase.Stationary;
                }
                else {
                    touchphase = TouchPhase.Moved;
                }
            }
            if (Input.GetMouseButtonDown(0)) {
                touchphase = TouchPhase.Began;
            }
            if (Input.GetMouseButtonUp(0)) {
                touchphase = TouchPhase.Ended;
            }
            if (touchphase != TouchPhase.Canceled) {
                dealcontrol();
            }
            // Saved after the comparison above, so the next frame can tell Stationary from Moved.
            lasttouchpoint = touchpoint;
            // Runs after dealcontrol, so keys can set states in the same frame as the mouse.
            dealkeyboardcontrol();
        }
        else {
            // Touches are handled in order and share touchpoint. Two fingers on different buttons
            // set both states, while later touches overwrite shootDir.
            if (Input.touchCount > 0) {
                i = 0;
                while (i < Input.touches.Length) {
                    touchpoint = Input.touches[i].position;
                    touchphase = Input.touches[i].phase;
                    dealcontrol();
                    i += 1;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per frame, even when Time.timeScale is 0, so the panel still animates while play
    /// is frozen.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (controlphase == Common.SHOW_WEAPON_STATS) {
            // Aiming past 1 lets the value reach 1 in a finite number of frames. From 0 the value
            // is 1.2(1-0.9^n), which first reaches 1 at n=18.
            weaponButFlyRate = Mathf.Lerp(weaponButFlyRate, 1.2f, 0.1f);
            if (weaponButFlyRate >= 1) {
                weaponButFlyRate = 1;
                controlphase = Common.CHANGE_WEAPON_STATS;
            }
        }
        else {
            if (controlphase == Common.CLOSE_WEAPON_STATS) {
                // Mirrors the opening: from 1 the value is -0.2+1.2*0.9^n, which reaches 0 after
                // 18 frames. Then time resumes and the panel is hidden.
                weaponButFlyRate = Mathf.Lerp(weaponButFlyRate, -0.2f, 0.1f);
                if (weaponButFlyRate <= 0) {
                    weaponButFlyRate = 0;
                    Time.timeScale = 1;
                    weaponGroup.SetActiveRecursively(false);
                    controlphase = Common.FIGHT_STATS;
                }
            }
        }
    }

    /// <summary>
    /// Handles one input point. It first maps the touch phase to 0 to 3, then acts by controlphase.
    /// In the fight phase, each hit returns, so one point drives at most one control.
    /// </summary>
    public virtual void dealcontrol()
    {
        touchphasetoint = 0;
        if (touchphase == TouchPhase.Began) {
            touchphasetoint = 1;
        }
        else {
            if (touchphase == TouchPhase.Moved || touchphase == TouchPhase.Stationary) {
                touchphasetoint = 2;
            }
            else {
                if (touchphase == TouchPhase.Ended) {
                    touchphasetoint = 3;
                }
            }
        }
        // The help overlay takes priority over every phase. The first tap shows page 2, and the
        // second hides it and restores normal time.
        if (helpShower.enabled) {
            if (touchphasetoint == 1) {
                if (helpIndex == 0) {
                    helpShower.texture = helpPage2[GlobalData.langType];
                    helpIndex = 1;
                }
                else {
                    helpShower.enabled = false;
                    Time.timeScale = 1;
                }
            }
        }
        else {
            if (controlphase == Common.FIGHT_STATS) {
                if (controlButSetType == 0) {
                    // Fight controls are checked in this order: left, right, jump, weapon change
                    // (on began only), then the fire pad. The first rect that contains the point
                    // wins.
                    if (isinguirect(leftButRect)) {
                        leftBut = touchphasetoint;
                        leftButSpt.BePushed();
                        return;
                    }
                    if (isinguirect(rightButRect)) {
                        rightBut = touchphasetoint;
                        rightButSpt.BePushed();
                        return;
                    }
                    if (isinguirect(jumpButRect)) {
                        jumpBut = touchphasetoint;
                        jumpButSpt.BePushed();
                        return;
                    }
                    // Opens the weapon panel on a new touch only. It freezes time and sets the
                    // show phase, which LateUpdate then animates.
                    if (touchphasetoint == 1) {
                        if (isinguirect(changeWeaponButRect)) {
                            controlphase = Common.SHOW_WEAPON_STATS;
                            Time.timeScale = 0;
                            weaponGroup.SetActiveRecursively(true);
                            changeWeaponButSpt.BePushed(5);
                            GlobalData.Play2DSound(0);
                            return;
                        }
                    }
                    if (isinguirect(firePadRect)) {
                        // The offset is negated so shootDir points from the pad centre toward the
                        // finger.
                        shootDir = inguipos(firePadRect) * -1;
                        return;
                    }
                }
                else {
                    if (controlButSetType == 1) {
                        if (isinguirect(retard_fireButRect)) {
                            retard_fireBut = touchphasetoint;
                            retard_fireButSpt.BePushed();
                            return;
                        }
                        // In this layout jump and weapon change act only on a new touch and always
                        // store 1. The weapon change only sets a flag here and does not open the
                        // panel.
                        if (touchphasetoint == 1) {
                            if (isinguirect(retard_jumpButRect)) {
                                retard_jumpBut = 1;
                                retard_jumpButSpt.BePushed();
                                return;
                            }
                            else {
                                if (isinguirect(retard_changeWeaponButRect)) {
                                    retard_changeWeaponBut = 1;
                                    retard_changeWeaponButSpt.BePushed();
                                    return;
                                }
                            }
                        }
                        // The move pad also writes shootDir, using the same centre-to-touch offset
                        // as the fire pad.
                        if (isinguirect(retard_movePadRect)) {
                            shootDir = inguipos(retard_movePadRect) * -1;
                            return;
                        }
                    }
                }
                // Reached only when no layout control claimed the point, and only on a new touch.
                // It freezes time and shows the pause group.
                if (touchphasetoint == 1) {
                    if (isinguirect(pauseButRect)) {
                        Time.timeScale = 0;
                        pauseGroup.SetActiveRecursively(true);
                        controlphase = Common.PAUSED_STATS;
                        pauseButSpt.BePushed(5);
                        GlobalData.Play2DSound(0);
                        return;
                    }
                }
            }
            else {
                if (controlphase == Common.PAUSED_STATS) {
                    if (touchphasetoint == 1) {
                        // isingui reads each menu element's rect live, because these elements are
                        // not cached in Start.
                        if (isingui(resumeGUI)) {
                            Time.timeScale = 1;
                            pauseGroup.SetActiveRecursively(false);
                            controlphase = Common.FIGHT_STATS;
                            GlobalData.Play2DSound(0);
                        }
                        else {
                            if (isingui(exitGUI)) {
                                exitConfirmGroup.SetActiveRecursively(true);
                                controlphase = Common.IS_EXIT_STATS;
                                exitSpt.BePushed(5);
                                GlobalData.Play2DSound(0);
                            }
                        }
                    }
                }
                else {
                    if (controlphase == Common.IS_EXIT_STATS) {
                        if (touchphasetoint == 1) {
                            if (isingui(exitNoGUI)) {
                                exitConfirmGroup.SetActiveRecursively(false);
                                controlphase = Common.PAUSED_STATS;
                                GlobalData.Play2DSound(0);
                            }
                            else {
                                // Time.timeScale is global and stays set across scene loads, so it
                                // is restored to 1 for the level select scene.
                                if (isingui(exitYesGUI)) {
                                    loading.gameObject.active = true;
                                    Application.LoadLevel("levelselect");
                                    Time.timeScale = 1;
                                    exitYesSpt.BePushed(5);
                                    GlobalData.Play2DSound(0);
                                }
                            }
                        }
                    }
                    else {
                        // A sound plays on any new tap. Tapping an owned gun equips it and closes
                        // the panel. Tapping an unowned slot returns and keeps the panel open. A
                        // tap outside every slot closes the panel.
                        if (controlphase == Common.CHANGE_WEAPON_STATS) {
                            if (touchphasetoint == 1) {
                                GlobalData.Play2DSound(0);
                                i = 0;
                                while (i < weaponSelectGUI.Length) {
                                    if (isingui(weaponSelectGUI[i])) {
                                        if (weaponSelectButSpt[i].myGun.have != 0) {
                                            weaponSelectSpt[i].BePushed(5);
                                            player.DontUseCurGun();
                                            player.UseThisGun(weaponSelectIndex[i]);
                                            // Copies the chosen gun's icons onto the change-weapon
                                            // button, so it shows the current weapon in both its
                                            // unpushed and pushed looks.
                                            changeWeaponButGUI.texture = weaponSelectButSpt[i].myGun.hameIcon;
                                            changeWeaponButSpt.unPushedTexture[0] = weaponSelectButSpt[i].myGun.hameIcon;
                                            changeWeaponButSpt.pushedTexture[0] = weaponSelectButSpt[i].myGun.selectIcon;
                                            controlphase = Common.CLOSE_WEAPON_STATS;
                                        }
                                        return;
                                    }
                                    i += 1;
                                }
                                controlphase = Common.CLOSE_WEAPON_STATS;
                            }
                        }
                        else {
                            if (controlphase == Common.IS_REVIVE_STATS) {
                                if (touchphasetoint == 1) {
                                    if (isingui(reviveGUI)) {
                                        // Requests payment item 1. reviveResult starts the revive
                                        // only if the payment succeeds.
                                        PayListener.instance.Pay(1, reviveResult);
                                    }
                                    else {
                                        if (isingui(returnGUI)) {
                                            ReviveGroup.SetActiveRecursively(false);
                                            // Declining the revive hides the revive group and
                                            // hands control to Player.PlayerDied.
                                            player.PlayerDied();
                                        }
                                    }
                                }
                            }
                            else {
                                // In phase 21, any new tap goes to the level select scene and
                                // restores normal time.
                                if (controlphase == 21 && touchphasetoint == 1) {
                                    loading.gameObject.active = true;
                                    Application.LoadLevel("levelselect");
                                    Time.timeScale = 1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears isChangeActivity first. Only "success" starts the revive, and "fail", "usercancel"
    /// and any other status leave the game as it is.
    /// </summary>
    public virtual void reviveCallback(System.String status)
    {
        changeActivityfinish();
        if (status == "success") {
            StartCoroutine_Auto(StartRevive());
        }
        else {
            if (status == "fail") {
                return;
            }
            else {
                if (status == "usercancel") {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Waits waitTime seconds of scaled time, then ends without doing anything else.
    /// </summary>
    public virtual IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    /// <summary>
    /// Unity calls this when the app pauses or resumes. It starts the one-second wait.
    /// </summary>
    public virtual void OnApplicationPause()
    {
        StartCoroutine(WaitAndPrint(1.0f));
    }

    public virtual void changeActivityStart()
    {
        isChangeActivity = true;
    }

    public virtual void changeActivityfinish()
    {
        isChangeActivity = false;
    }

    /// <summary>
    /// Rebuilds the player with isGod cleared, returns to the fight phase, and destroys every
    /// object tagged Enemy, EnemyBullet or CannonBall at that moment.
    /// </summary>
    public virtual IEnumerator StartRevive()
    {
        int i;
        player.isGod = false;
        player.PlayerInti();
        ReviveGroup.SetActiveRecursively(false);
        GuiManager.controlphase = Common.FIGHT_STATS;
        EnemyGobj = GameObject.FindGameObjectsWithTag("Enemy");
        EnemyBulletGobj = GameObject.FindGameObjectsWithTag("EnemyBullet");
        CannonBallGobj = GameObject.FindGameObjectsWithTag("CannonBall");
        i = 0;
        while (i < EnemyGobj.Length) {
            GameObject.Destroy(EnemyGobj[i]);
            i += 1;
        }
        i = 0;
        while (i < EnemyBulletGobj.Length) {
            GameObject.Destroy(EnemyBulletGobj[i]);
            i += 1;
        }
        i = 0;
        while (i < CannonBallGobj.Length) {
            GameObject.Destroy(CannonBallGobj[i]);
            i += 1;
        }
        // WaitForSeconds counts scaled time, so at 0.3 speed the 0.5 second wait lasts about
        // 0.5/0.3 ≈ 1.67 real seconds before normal speed returns.
        Time.timeScale = 0.3f;
        // Unity's object-to-bool check skips the music when SoundManager.instance is null or
        // destroyed.
        if (SoundManager.instance) {
            SoundManager.instance.PlayMusic(3);
        }
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Keyboard input acts only in the fight and paused phases. Held keys give 2 and newly pressed
    /// keys give 1, but no key ever produces the ended state 3.
    /// </summary>
    public virtual void dealkeyboardcontrol()
    {
        if (controlphase == Common.FIGHT_STATS) {
            if (Input.GetKeyDown(KeyCode.A)) {
                leftBut = 1;
            }
            else {
                if (Input.GetKey(KeyCode.A)) {
                    leftBut = 2;
                }
            }
            if (Input.GetKeyDown(KeyCode.D)) {
                rightBut = 1;
            }
            else {
                if (Input.GetKey(KeyCode.D)) {
                    rightBut = 2;
                }
            }
            // W, Space and X set the jump state for both layouts at once, so either layout's
            // reader sees it.
            if ((Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Space)) || Input.GetKeyDown(KeyCode.X)) {
                jumpBut = 1;
                retard_jumpBut = 1;
            }
            if (Input.GetKeyDown(KeyCode.E)) {
                changeWeaponBut = 1;
                retard_changeWeaponBut = 1;
            }
            if (Input.GetKeyDown(KeyCode.Z)) {
                retard_fireBut = 1;
            }
            else {
                if (Input.GetKey(KeyCode.Z)) {
                    retard_fireBut = 2;
                }
            }
            // The Pause key sets only the phase and pauseBut. Time scale and the pause group are
            // not changed here.
            if (Input.GetKeyDown(KeyCode.Pause)) {
                controlphase = Common.PAUSED_STATS;
                pauseBut = 1;
            }
            // The numeric keypad works as a compass: 7 8 9 is the upper row and 1 2 3 the lower.
            // For example, Keypad9 gives (1,1,0), up and right. The first held key in the order 1,
            // 2, 3, 4, 6, 7, 8, 9 wins, and 5 is not mapped.
            if (Input.GetKey(KeyCode.Keypad1)) {
                shootDir = new Vector3(-1, -1, 0);
            }
            else {
                if (Input.GetKey(KeyCode.Keypad2)) {
                    // Straight down and straight up carry an x of 0.01 rather than 0.
                    shootDir = new Vector3(0.01f, -1, 0);
                }
                else {
                    if (Input.GetKey(KeyCode.Keypad3)) {
                        shootDir = new Vector3(1, -1, 0);
                    }
                    else {
                        if (Input.GetKey(KeyCode.Keypad4)) {
                            shootDir = new Vector3(-1, 0, 0);
                        }
                        else {
                            if (Input.GetKey(KeyCode.Keypad6)) {
                                shootDir = new Vector3(1, 0, 0);
                            }
                            else {
                                if (Input.GetKey(KeyCode.Keypad7)) {
                                    shootDir = new Vector3(-1, 1, 0);
                                }
                                else {
                                    if (Input.GetKey(KeyCode.Keypad8)) {
                                        shootDir = new Vector3(0.01f, 1, 0);
                                    }
                                    else {
                                        if (Input.GetKey(KeyCode.Keypad9)) {
                                            shootDir = new Vector3(1, 1, 0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else {
            if (controlphase == Common.PAUSED_STATS) {
                // In the paused phase, only the Pause key is read, and it returns to the fight
                // phase.
                if (Input.GetKeyDown(KeyCode.Pause)) {
                    controlphase = Common.FIGHT_STATS;
                    pauseBut = 1;
                }
            }
        }
    }

    public virtual void DisplayWinText(System.String _title, System.String _text)
    {
        winTitle.text = _title;
        winText.text = _text;
    }

    /// <summary>
    /// Reads the element's current screen rect on each call and stores it in temprect.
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
    /// Returns zero when the point is outside, otherwise the centre minus the point. A point
    /// exactly at the centre also returns zero.
    /// </summary>
    public virtual Vector3 isinguiwithpos(GUIElement guitransform)
    {
        temprect = guitransform.GetScreenRect();
        if (!temprect.Contains(touchpoint)) {
            return Vector3.zero;
        }
        return new Vector3(temprect.x + temprect.width / 2 - touchpoint.x, temprect.y + temprect.height / 2 - touchpoint.y, 0);
    }

    public virtual Vector3 isinguirectwithpos(Rect guirect)
    {
        if (!guirect.Contains(touchpoint)) {
            return Vector3.zero;
        }
        return new Vector3(guirect.x + guirect.width / 2 - touchpoint.x, guirect.y + guirect.height / 2 - touchpoint.y, 0);
    }

    /// <summary>
    /// Does not check containment, so callers test the rect first. For example, a rect
    /// (0,0,100,100) with the point at (70,40) gives (-20,10,0).
    /// </summary>
    public virtual Vector3 inguipos(Rect guirect)
    {
        return new Vector3(guirect.x + guirect.width / 2 - touchpoint.x, guirect.y + guirect.height / 2 - touchpoint.y, 0);
    }

    /// <summary>
    /// Reacts only on a mouse press in the current frame, whatever the phase. Opening the dialog
    /// freezes time and sets the show phase. Closing it sets the close phase, so LateUpdate
    /// restores time and the fight phase.
    /// </summary>
    public virtual void touchIs()
    {
        if (Input.GetMouseButtonDown(0)) {
            if (isinguirect(isRect)) {
                confirm_text.text = "2￥耐久回复";
                confirm.active = true;
                controlphase = Common.SHOW_WEAPON_STATS;
                Time.timeScale = 0;
                changeWeaponButSpt.BePushed(5);
                GlobalData.Play2DSound(0);
            }
            else {
                // The no and yes buttons respond only while their game objects are active.
                if (isinguirect(noRect) && noBtn.active) {
                    confirm.active = false;
                    controlphase = Common.CLOSE_WEAPON_STATS;
                }
                else {
                    if (isinguirect(yesRect) && yesBtn.active) {
                        // Requests payment item 2. payResult refills the shield if the payment
                        // succeeds.
                        PayListener.instance.Pay(2, payResult);
                    }
                }
            }
        }
    }

    /// <summary>
    /// On success, sets the static shield to its maximum, refreshes the stats display, and closes
    /// the dialog. The close phase lets LateUpdate resume time. On failure the dialog stays open
    /// and time stays frozen.
    /// </summary>
    public virtual void payResult(bool result)
    {
        if (result) {
            controlphase = Common.CLOSE_WEAPON_STATS;
            Player.shield = Player.maxShield;
            playerStat.ReNewGUI();
            confirm.active = false;
        }
    }

    /// <summary>
    /// Behaves the same as the one-argument overload and ignores index.
    /// </summary>
    public virtual void payResult(int index, bool result)
    {
        if (result) {
            controlphase = Common.CLOSE_WEAPON_STATS;
            Player.shield = Player.maxShield;
            playerStat.ReNewGUI();
            confirm.active = false;
        }
    }

    /// <summary>
    /// On success it marks the activity change and starts the revive. On failure the revive screen
    /// stays as it is.
    /// </summary>
    public virtual void reviveResult(bool result)
    {
        if (result) {
            changeActivityStart();
            StartCoroutine_Auto(StartRevive());
        }
    }

    /// <summary>
    /// Behaves the same as the one-argument overload and ignores index.
    /// </summary>
    public virtual void reviveResult(int index, bool result)
    {
        if (result) {
            changeActivityStart();
            StartCoroutine_Auto(StartRevive());
        }
    }

    public virtual void Main()
    {
    }
}
