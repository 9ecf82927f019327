/*
 * Static session values: a completed-level counter and a start time read from Time.time.
 */
using UnityEngine;

public static class AnalyticsData
{
	public static int levelsCompleteInThisSitting = 0;
	public static float timeStartedPlaying = Time.time;
}
