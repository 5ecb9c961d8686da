// Stand-in for Game Center: Game Center is not here. It keeps the highest percent reported per achievement and prints each report.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterManager
{
	public static Dictionary<string, int> achievements = new Dictionary<string, int>();

	public static void ReportAchivement(string id, int percent)
	{
		if (!achievements.TryGetValue(id, out int best) || percent > best)
		{
			achievements[id] = percent;
		}
		MonoBehaviour.print("Game Center: " + id + " " + percent + "%");
	}
}
