using UnityEngine;

// On the Achievements button and the "Achievements" object: opens the achievement screen and
// reports the bat easter egg, through the platform's achievement service.
[System.Serializable]
public class Achievements : MonoBehaviour
{
	public string batAchievementId;

	void OpenAchievementScreen() { Social.ShowAchievementsUI(); }

	void BatTouch()
	{
		Social.ReportProgress(batAchievementId, 100.0, success => print("BatTouch reported: " + success));
	}
}
