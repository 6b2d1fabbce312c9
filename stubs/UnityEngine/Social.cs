// Stand-in for Unity's Social API, the platform's sign-in and achievements service: no user is
// signed in, so it shows nothing and tells each callback that the report failed.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static void ShowAchievementsUI() { Debug.Log("Social: no user signed in, achievements not shown"); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Social: no user signed in, " + achievementID + " not reported");
			callback(false);
		}
	}
}
