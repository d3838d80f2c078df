using System;
using UnityEngine;
using UnityEngine.UI;

public class SpecialEventHandler : MonoBehaviour
{
	public static SpecialEventHandler mee;

	public Text eventTimerText;

	bool timerRunning;

	void Awake()
	{
		mee = this;
	}

	public void CheckAndRunEventTimer()
	{
		if (timerRunning)
		{
			return;
		}
		timerRunning = true;
		InvokeRepeating("UpdateEventTimer", 0f, 1f);
	}

	/// <summary>
	/// The special event runs for a day: the menu shows the time left until midnight.
	/// </summary>
	void UpdateEventTimer()
	{
		TimeSpan timeLeft = DateTime.Today.AddDays(1) - DateTime.Now;
		eventTimerText.text = string.Format("{0:00}:{1:00}:{2:00}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
	}
}
