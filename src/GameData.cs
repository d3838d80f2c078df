using System;

/// <summary>
/// The game's data kept in GameConstants_CaltaVo.LocalGameDataPath. Dates are kept as the JSON of a JsonDateTime;
/// the timed car unlocks as DateTime.ToString().
/// </summary>
[Serializable]
public class GameData
{
	public bool IsSubscription50Purchased;
	public bool NoadsPurchased;
	public int SubscriptionType;
	public string SubScriptionExpiryDate = "";
	public string lastBenfitGivenDate = "";
	public string SecoundVehicleTimerUnlock = "";
	public string ThirdVehicleTimerUnlock = "";

	/// <summary>
	/// A DateTime in the form JsonUtility can write: its ticks, read back as the same local clock time.
	/// </summary>
	[Serializable]
	public class JsonDateTime
	{
		public long value;

		public static implicit operator DateTime(JsonDateTime jsonDateTime)
		{
			return new DateTime(jsonDateTime.value);
		}

		public static implicit operator JsonDateTime(DateTime dateTime)
		{
			return new JsonDateTime { value = dateTime.Ticks };
		}
	}
}
