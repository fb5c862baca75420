using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts the stats that the achievements need and reports each achievement once it is reached.
/// The Steam service is a stand-in: reports and stored stats are written to the log. The first
/// instance survives scene loads.
/// </summary>
public class SteamStats : MonoBehaviour
{
	public static SteamStats Instance { get; private set; }

	// Per floor (map number 1 to 5): levels that reached three stars, and levels won with the combo target.
	public int[] floor_stars = new int[6];
	public int[] floor_combos = new int[6];
	public int totalNumWins;
	public int levelsPerFloor = 6;
	public int manyWinsTarget = 25;

	[HideInInspector] public bool hasPressedFireButton;

	private HashSet<string> reportedAchievements = new HashSet<string>();

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	// levelWon: called at the end of a won level, so the win achievements and the fire button
	// flag of that level are looked at (the flag is cleared for the next level).
	public void evaluateAchievements(bool levelWon, bool storeStats = true)
	{
		if (totalNumWins >= 1) reportAchievement("WIN_FIRST_LEVEL");
		if (totalNumWins >= manyWinsTarget) reportAchievement("WIN_" + manyWinsTarget + "_LEVELS");

		for (int i = 1; i < floor_stars.Length; i++)
		{
			if (floor_stars[i] >= levelsPerFloor) reportAchievement("FLOOR_" + i.ToString("00") + "_ALL_STARS");
		}

		for (int i = 1; i < floor_combos.Length; i++)
		{
			if (floor_combos[i] >= levelsPerFloor) reportAchievement("FLOOR_" + i.ToString("00") + "_ALL_COMBOS");
		}

		if (levelWon)
		{
			if (!hasPressedFireButton) reportAchievement("WIN_WITHOUT_FIRING");
			hasPressedFireButton = false;
		}

		if (storeStats)
		{
			Debug.Log("STEAM~ store stats: wins " + totalNumWins + ", stars per floor " + string.Join(",", floor_stars) + ", combos per floor " + string.Join(",", floor_combos));
		}
	}

	void reportAchievement(string achievement)
	{
		if (reportedAchievements.Add(achievement))
		{
			Debug.Log("STEAM~ achievement " + achievement);
		}
	}
}
