/*
 * Holds editor-set weapon data: names, two upgrade paths with descriptions, Vector2 prices and
 * next-level values, ammo cost and limits, unlock cost, info text and icons. It has no behaviour
 * of its own.
 */
using UnityEngine;

public class StandardWeaponData : MonoBehaviour {
	
	public int index;

	//武器名
	public string[] weaponName;
	
	//两种进阶种类名
	public string[] firstUpgradeName;
	public string[] secondUpgradeName;
	
	//两种进阶种类的详情
	public string[] firstUpgradeInfo;
	public string[] secondUpgradeInfo;
	
	//进阶所要的费
	public Vector2[] firstUpgradePrice;
	public Vector2[] secondUpgradePrice;
	
	//继续该武器子弹所需要的费
	public int ammoPrice;
	//子弹数
	public int ammoAmount;
	public int maxAmmo;
	
	//两种进阶种类的下一等级数据
	public float[] newFirstProp;
	public float[] newSecondProp;
	
	//解锁所需钱．游戏币
	public Vector2 unlockNeed;
	//武器资料
	public string[] weaponInfo;
	//图片1(图标)
	public Texture icon;
	//图片2（解锁时的图标）
	public Texture[] lockIcon;
}
