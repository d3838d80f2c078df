// Stand-in for the device's native features that the plugin classes call: toast messages, local notifications, the
// share sheet and the store's rating dialog. Each call is recorded and printed.
using System;
using System.Collections.Generic;

namespace Device
{
	public static class NativeDevice
	{
		public static readonly List<string> Toasts = new List<string>();
		/// <summary>Scheduled notifications by id; scheduling an id again replaces it.</summary>
		public static readonly Dictionary<int, (string text, DateTime fireTime)> Notifications = new Dictionary<int, (string, DateTime)>();
		public static readonly List<string> Shares = new List<string>();
		public static int RatingDialogs;

		public static void ShowToast(string text) { Toasts.Add(text); UnityEngine.Debug.Log("Toast: " + text); }

		public static void ScheduleNotification(int id, string text, DateTime fireTime)
		{
			Notifications[id] = (text, fireTime);
			UnityEngine.Debug.Log("Notification " + id + " at " + fireTime + ": " + text);
		}

		public static void Share(string text) { Shares.Add(text); UnityEngine.Debug.Log("Share sheet: " + text); }

		public static void ShowRatingDialog() { RatingDialogs++; UnityEngine.Debug.Log("Store rating dialog shown"); }
	}
}
