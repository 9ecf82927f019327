using System;
using System.Collections.Generic;

namespace SolriVia
{
	/// <summary>
	/// Central hub for different achievement systems.
	/// </summary>
	public static class CheevoManager
	{
		/// <summary>
		/// Enables debug logging.
		/// </summary>
		public static bool debugThis = false;

		/// <summary>
		/// Which achievement system is currently being used.
		/// </summary>
		public static eAchievementSystem system = eAchievementSystem.None;

		/// <summary>
		/// Stats dictionary.
		/// </summary>
		public static readonly Dictionary<eStats, Stat> stats = new Dictionary<eStats, Stat>();

		/// <summary>
		/// Increments an achievement stat.
		/// </summary>
		public static void IncrementStat(eStats s)
		{
			// Unknown stats are ignored; the Steam module fills this dictionary when stats arrive.
			if (!stats.ContainsKey(s)) return;
			
			stats[s].value++;
			// The dirty flag marks this stat for the Steam module's next one-second upload pass.
			stats[s].dirty = true;
			
			switch (system)
			{
				case eAchievementSystem.Steam: Cheevo_SteamModule.statsDirty = true; break;
				default: break;
			}
		}

		/// <summary>
		/// Overrides an achievement stat.
		/// </summary>
		public static void SetStat(eStats s, int i)
		{
			if (!stats.ContainsKey(s)) return;

			stats[s].value = i;
			stats[s].dirty = true;
			
			switch (system)
			{
				case eAchievementSystem.Steam: Cheevo_SteamModule.statsDirty = true; break;
				default: break;
			}
		}

		/// <summary>
		/// Unlock the Achievement.
		/// </summary>
		public static void UnlockAchievement(eAchievements a)
		{
			switch (system)
			{
				case eAchievementSystem.Steam:
				{
					// Without Steam running the unlock is dropped, not queued.
					if (!SteamManager.Initialized) return;

					Steamworks.SteamUserStats.SetAchievement(a.ToString());
					Cheevo_SteamModule.statsDirty = true;

					if(debugThis) UnityEngine.Debug.Log("Achievement unlocked: " + a);

					break;
				}
					
				default: break;
			}
		}

		/// <summary>
		/// Wipe the user's stats.
		/// </summary>
		public static void WipeUserStats()
		{
			switch (system)
			{
				case eAchievementSystem.Steam:
				{
					if (!SteamManager.Initialized) return;

					// Passing true clears achievements as well as stats.
					Steamworks.SteamUserStats.ResetAllStats(true);
					Cheevo_SteamModule.statsDirty = true;
					
					// Local values are zeroed to match the reset, except stats whose name contains
					// "AGG", which keep theirs.
					foreach (var stat in stats)
						if (!stat.Key.ToString().Contains("AGG"))
							stat.Value.value = 0;

					break;
				}
					
				default: break;
			}
		}

		/// <summary>
		/// Different achievement APIs.
		/// </summary>
		public enum eAchievementSystem
		{
			None,
			Steam,
		}

		/// <summary>
		/// Wrapper for I/O.
		/// </summary>
		public class Stat
		{
			public int value;
			public bool dirty;
			public Stat(int val) { value = val; }
		}
	}
}
