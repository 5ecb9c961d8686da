using UnityEngine;

// The settings and the game's choice, shared by every scene; the settings are read from the PlayerPrefs at the first use.
public static class GlobalData
{
	/// <summary>
	/// A missing key gives the default: Chinese, sound and music on, scheme 0. Later writes to the
	/// prefs are not read back into these fields.
	/// </summary>
	public static int langType = PlayerPrefs.GetInt("langType", 1);	//0 English, 1 中文
	public static bool enableSound = PlayerPrefs.GetInt("enableSound", 1) != 0;
	public static bool enableMusic = PlayerPrefs.GetInt("enableMusic", 1) != 0;
	public static int controlType = PlayerPrefs.GetInt("controlType", 0);

	public static int curLevel;
	public static int curMode;
	public static int levelTextureType;

	public static float enemyHPModifer = 1f;
	public static float enemySpeedModifer = 1f;
	public static float enemyAttackModifer = 1f;

	public static GUITexture adwallBut;

	public static void Play2DSound(int index)
	{
		if (enableSound && SoundManager.instance)
			SoundManager.instance.PlaySound(index);
	}

	public static void EnableMusic(bool enable)
	{
		enableMusic = enable;
		// With no sound manager in the scene only the flag changes; PlayMusic checks it when the
		// next manager starts.
		if (!SoundManager.instance)
			return;
		if (enable)
			SoundManager.instance.PlayMusic(0);
		else
			SoundManager.instance.StopMusic();
	}
}
