/*
 * Bridges CheevoManager to the Steam user-stats API. A load-time hook creates a single GameObject
 * carrying this component. When SteamManager is initialized, OnEnable switches CheevoManager to
 * Steam, keeps the object across scene loads, registers three Steam callbacks and starts
 * UpdateService. That coroutine requests the current stats until the request is accepted, then
 * waits for OnUserStatsReceived to load every eStats value into CheevoManager.stats. After that,
 * once a second while the static statsDirty flag is set, it pushes each dirty stat and calls
 * StoreStats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Steamworks;
using JetBrains.Annotations;

namespace SolriVia
{
	/// <summary>
	/// Module that handles the Steam API for CheevoManager.
	/// </summary>
	public class Cheevo_SteamModule : MonoBehaviour
	{
		public static bool debugThis = false;

		/// <summary>
		/// Instantiate a singleton instance of the object.
		/// </summary>
		[RuntimeInitializeOnLoadMethod]
		[UsedImplicitly]
		static void CreateInstance()
		{
			// Skips creation if an instance is already set.
			if (!instance)
			{
				var obj = new GameObject("Cheevo_SteamModule");
				instance = obj.AddComponent<Cheevo_SteamModule>();
			}
		}

		static Cheevo_SteamModule instance;

		CGameID gameID;
		bool requestedStats;
		bool statsValid;
		public static bool statsDirty;

		protected Callback<UserStatsReceived_t> userStatsReceived;
		protected Callback<UserStatsStored_t> userStatsStored;
		protected Callback<UserAchievementStored_t> userAchievementStored;

		void OnEnable()
		{
			if (SteamManager.Initialized)
			{
				if(debugThis) Debug.Log("CheevoManager - Steam service initialized.");
				CheevoManager.system = CheevoManager.eAchievementSystem.Steam;
			}
			else
			{
				if(debugThis) Debug.Log("CheevoManager - Steam service could not be initialized.");
				// Without Steam, the object is not preserved and no callbacks or coroutine are
				// started.
				return;
			}

			DontDestroyOnLoad(gameObject);

			gameID = new CGameID(SteamUtils.GetAppID());
			userStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
			userStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
			userAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
			requestedStats = false;
			statsValid = false;
			StartCoroutine(UpdateService());
		}

		IEnumerator UpdateService()
		{
			while (!requestedStats)
            {
				// RequestCurrentStats can return false if the request was not sent, so it is
				// retried once per frame until it succeeds.
				bool success = SteamUserStats.RequestCurrentStats();
				requestedStats = success;
				
				yield return null;
            }
			
			// Nothing is written until OnUserStatsReceived has reported success and filled
			// CheevoManager.stats.
			while(!statsValid)
				yield return null;

			while (true)
			{
				if (statsDirty)
				{
					foreach (var stat in CheevoManager.stats)
					{
						if (stat.Value.dirty)
						{
							SteamUserStats.SetStat(stat.Key.ToString(), stat.Value.value);
							if (debugThis)
								Debug.Log("Steam Update Stats - stat " + stat.Key + " has been set to " + stat.Value.value, this);
							
							stat.Value.dirty = false;
						}
					}

					var success = SteamUserStats.StoreStats();
					// If StoreStats fails, the flag stays set and the store is retried a second
					// later. Stats already cleared of dirty are not set again.
					statsDirty = success ? false : true;
				}

				yield return new WaitForSeconds(1f);
			}
		}

		void OnUserStatsReceived(UserStatsReceived_t pCallback)
		{
			if (!SteamManager.Initialized) return;

			// Callbacks for any other game ID are ignored.
			if ((ulong)gameID == pCallback.m_nGameID)
			{
				if (pCallback.m_eResult == EResult.k_EResultOK)
				{
					if (debugThis) Debug.Log("Steam Request Stats - success", this);

					statsValid = true;
					
					// Every eStats member is read from Steam by its name and replaces its
					// dictionary entry with a fresh Stat, which also clears the dirty flag.
					foreach (var stat in System.Enum.GetValues(typeof(eStats)))
					{
						int i;
						SteamUserStats.GetStat(stat.ToString(), out i);
						CheevoManager.stats[(eStats)stat] = new CheevoManager.Stat(i);
						
						if (debugThis) Debug.Log("Steam Request Stats - stat " + stat + " has been loaded as " + i, this);
					}
				}
				else
				{
					if (debugThis) Debug.Log("Steam Request Stats - failed, " + pCallback.m_eResult, this);
				}
			}
		}

		void OnUserStatsStored(UserStatsStored_t pCallback)
		{
			if ((ulong)gameID == pCallback.m_nGameID)
			{
				switch (pCallback.m_eResult)
				{
					case EResult.k_EResultOK:
						if (debugThis) Debug.Log("Steam OnUserStatsStored - success", this);
						break;
					case EResult.k_EResultInvalidParam:
						if (debugThis) Debug.Log("Steam OnUserStatsStored - some failed to validate", this);
						// When some stats fail validation, a synthetic OK callback reloads all
						// stats from Steam so the local values match what Steam kept.
						UserStatsReceived_t fakeCallback = new UserStatsReceived_t
						{
							m_eResult = EResult.k_EResultOK,
							m_nGameID = (ulong)gameID,
						};
						OnUserStatsReceived(fakeCallback);
						break;
						
					default:
						if (debugThis) Debug.Log("Steam OnUserStatsStored - failed, " + pCallback.m_eResult, this);
						break;
				}
			}
		}

		void OnAchievementStored(UserAchievementStored_t pCallback)
		{
			if ((ulong)gameID == pCallback.m_nGameID)
			{
				// A maximum progress of zero marks a full unlock rather than a progress update.
				if (pCallback.m_nMaxProgress == 0)
				{
					if(debugThis) Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!", this);
				}
				else
				{
					if(debugThis) Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")", this);
				}
			}
		}
	}
}
