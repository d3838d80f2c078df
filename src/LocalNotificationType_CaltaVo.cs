/// <summary>
/// An enum with the single value ObtainReward.
/// </summary>
public enum LocalNotificationType_CaltaVo
{
	ObtainReward
}
