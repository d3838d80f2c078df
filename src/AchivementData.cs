/*
 * Serializable record of one achievement: its type, an array of tier targets, and per-tier claimed
 * and ready-to-claim flags. The currentTarget property reads the target for the tier stored in Id.
 */
using UnityEngine;
[System.Serializable]
public class AchivementData  {

	public int TargetCount;
	public int Id;
	public int[] IncrementTargetCount;
	public AchivementType achivementType;
	public  bool[] IsAlreadyClaimedArray;
	public bool[] ReadyToClaimArray ;
	public int collectedtarget;

	public enum AchivementType
	{
		None,
		PerfectDrift,
		CollectNitro,
		PlayedLevels,
		GetWheels,
		GetSpoilers,
		ReachFirst,
		GetWraps,
		GetCars,
		UnlockSeasons,
		ReachLevel,
		CollectCheckPoints,
		WinMultiPlayer,
		GetStars,
		VLC,
		Drum
	}
	/// <summary>
	/// Both flag arrays get one slot per tier value. The two loops set only IsAlreadyClaimedArray,
	/// so ReadyToClaimArray keeps the default false of a new bool array.
	/// </summary>
	public AchivementData(AchivementType  achivemenType, int[] IncrementalValues)
	{
		achivementType = achivemenType;
		IncrementTargetCount = IncrementalValues;
		IsAlreadyClaimedArray = new bool[IncrementalValues.Length];
		ReadyToClaimArray= new bool[IncrementalValues.Length];
		for (int i = 0; i < IsAlreadyClaimedArray.Length; i++) {
			IsAlreadyClaimedArray [i] = false;
		}
		for (int i = 0; i < IsAlreadyClaimedArray.Length; i++) {
			IsAlreadyClaimedArray [i] = false;
		}
	}

	/// <summary>
	/// Id must lie within the tier array. For example, with tiers {5, 10, 20} and Id 1, this
	/// returns 10.
	/// </summary>
	public int currentTarget
	{
		get
		{
			return IncrementTargetCount[Id];

		}
	}
}
