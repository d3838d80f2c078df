// Stand-in for the Unity Monetization (Ads 3.x) SDK, UnityEngine.Monetization: every placement is ready; showing it
// records and prints it, and the ad plays to its end, so its callback reports Finished.
using System.Collections.Generic;

namespace UnityEngine.Monetization
{
	public enum ShowResult { Failed, Skipped, Finished }
	public delegate void ShowAdFinishCallback(ShowResult finishState);

	public static class Monetization
	{
		/// <summary>The placements shown, in order.</summary>
		public static readonly List<string> Shown = new List<string>();

		public static ShowAdPlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent(placementId);
	}

	public class ShowAdPlacementContent
	{
		public readonly string placementId;
		public ShowAdPlacementContent(string placementId) { this.placementId = placementId; }

		public void Show(ShowAdFinishCallback finishCallback = null)
		{
			Monetization.Shown.Add(placementId);
			Debug.Log("Ad shown and closed: " + placementId);
			finishCallback?.Invoke(ShowResult.Finished);
		}
	}
}
