using System.Collections.Generic;
using Synobex;

/// <summary>
/// The game's stats and achievements, logged as they change (an achievement once, until a reset).
/// No platform service stands behind it, so it is always ready.
/// </summary>
public class AchievementManager
{
	static AchievementManager instance;

	readonly HashSet<Achievement> unlocked = new HashSet<Achievement>();

	internal static bool Initialized {
		get { return true; }
	}

	internal static AchievementManager GetInterface() {
		return instance ?? (instance = new AchievementManager());
	}

	internal void SetStat_Int(Stats stat, int value) {
		Logger.Info("Stat " + stat + " = " + value);
	}

	internal void UnlockAchievement(Achievement achievement) {
		if (unlocked.Add(achievement)) {
			Logger.Info("Achievement unlocked: " + achievement);
		}
	}

	internal void ResetAllStats() {
		unlocked.Clear();
		Logger.Info("All stats and achievements reset");
	}
}
