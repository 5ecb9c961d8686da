/*
 * Defines integer codes for fight, pause, exit, revive, death, weapon-panel and shield-purchase
 * states as public static fields, so any code can read or change them.
 */
using UnityEngine;

public class Common : MonoBehaviour {
	public static int FIGHT_STATS = 0;
	public static int PAUSED_STATS = 1;
	public static int IS_EXIT_STATS = 2;
	public static int REVIVE_STATS = 4;			//是否开始复活
	public static int IS_REVIVE_STATS = 5;		//是否显示复活面板
	public static int DEAD_STATS = 6;
	
	public static int SHOW_WEAPON_STATS = 11;	//显示三个武器面板状态
	public static int CHANGE_WEAPON_STATS = 12;	//武器状态
	public static int CLOSE_WEAPON_STATS = 13;	//是否显示关闭三个武器面板
	
	public static int BY_SHIELD_STATS = 14;	//是否能购买防具
}
