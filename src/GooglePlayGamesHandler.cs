/*
 * Publishes itself through a static Instance set in Awake, and passes achievement progress to
 * Unity's Social API, printing whether each report succeeded.
 */
using UnityEngine;

public class GooglePlayGamesHandler : MonoBehaviour
{
	public static GooglePlayGamesHandler Instance;

	private void Awake()
	{
		Instance = this;
	}

	public void ReportProgress(string achievementId, double progress)
	{
		Social.ReportProgress(achievementId, progress, success => print("Achievement " + achievementId + (success ? " reported" : " not reported")));
	}
}
