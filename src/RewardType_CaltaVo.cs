/// <summary>
/// Three reward kinds; JsonUtility saves them as their numbers, 0 to 2.
/// </summary>
public enum RewardType_CaltaVo
{
	Revive,
	DoubleReward,
	FreeCash
}
