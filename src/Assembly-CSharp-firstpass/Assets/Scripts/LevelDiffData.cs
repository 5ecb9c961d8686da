using UnityEngine;

// One level's data: its names, goals and award.
public class LevelDiffData : MonoBehaviour
{
	public string[] levelName;
	public string[] awardName;
	public int awardGem;
	public int awardWeapon;
	public int killModeTotal;
	public int runModeTotal;
	public int survModeTotal;
	public int levelTextureType;
}
