using System;
using Device;
using UnityEngine;

public class LocalNotificationHandler_CaltaVo : MonoBehaviour
{
	public static LocalNotificationHandler_CaltaVo Instance;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// One notification per type, a day from now; scheduling a type again replaces its earlier one.
	/// </summary>
	public void ScheduleNotification(LocalNotificationType_CaltaVo type, string message)
	{
		NativeDevice.ScheduleNotification((int)type, message, DateTime.Now.AddDays(1));
	}
}
