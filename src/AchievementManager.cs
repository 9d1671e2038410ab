using System.Collections.Generic;
using Synobex;

/// <summary>
/// The game's stats and achievements, kept here and logged as they change. No platform service
/// stands behind it, so it is always ready.
/// </summary>
public class AchievementManager
{
	static AchievementManager instance;

	readonly Dictionary<Stats, int> stats = new Dictionary<Stats, int>();
	readonly HashSet<Achievement> unlocked = new HashSet<Achievement>();

	internal static bool Initialized {
		get { return true; }
	}

	internal static AchievementManager GetInterface() {
		return instance ?? (instance = new AchievementManager());
	}

	internal void SetStat_Int(Stats stat, int value) {
		stats[stat] = value;
		Logger.Info("Stat " + stat + " = " + value);
	}

	internal void UnlockAchievement(Achievement achievement) {
		if (unlocked.Add(achievement)) {
			Logger.Info("Achievement unlocked: " + achievement);
		}
	}

	internal void ResetAllStats() {
		stats.Clear();
		unlocked.Clear();
		Logger.Info("All stats and achievements reset");
	}
}
