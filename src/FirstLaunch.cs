using UnityEngine;

/// <summary>
/// Writes the saved-progress defaults once, the first time the game starts, before any screen
/// reads them. The arrays are as long as the screens index them.
/// </summary>
public static class FirstLaunch
{
	const int Cars = 20, SeasonLevels = 10, Items = 11, WrapsPerCar = 7, MultiplayerStages = 7, SuperCars = 5;

	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	static void WriteDefaults()
	{
		// MultiplayerStageNum is written last, so once it is saved every default is in place.
		if (PlayerPrefs.HasKey(GamePrefs.MultiplayerStageNum))
			return;

		RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, new int[Cars]);
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalWheelsUnlocked, FirstOpen(Items));
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalSpoilersUnlocked, FirstOpen(Items));
		for (int i = 0; i < Cars; i++)
			RCC_PlayerPrefsX.SetIntArray("totalWrapsUnlocked" + i, FirstOpen(WrapsPerCar));

		RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalSeasonsUnlocked, FirstOpen(4));
		foreach (string key in new[] { GamePrefs.SeasonLevels_1, GamePrefs.SeasonLevels_2, GamePrefs.SeasonLevels_3, GamePrefs.SeasonLevels_4 })
			RCC_PlayerPrefsX.SetIntArray(key, FirstOpen(SeasonLevels));
		foreach (string key in new[] { GamePrefs.SeasonLevelStars_1, GamePrefs.SeasonLevelStars_2, GamePrefs.SeasonLevelStars_3, GamePrefs.SeasonLevelStars_4 })
			RCC_PlayerPrefsX.SetIntArray(key, new int[SeasonLevels]);

		// One slot past the sixth stage: completing the last stage writes it.
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.MultiplayerStagesUnlocked, FirstOpen(MultiplayerStages));
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.SuperCarCardsData, new int[SuperCars]);

		// Shown stats and their maximums after the three upgrade tiers (+5, +6, +5, +7 each).
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.AllCarSpeeds, Filled(200));
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.AllCarMaxSpeeds, Filled(215));
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.AllCarAcc, Filled(50));
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.AllCarMaxAcc, Filled(68));
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.AllCarHandl, Filled(50));
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.AllCarMaxHandl, Filled(65));
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.AllCarNitro, Filled(50));
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.AllCarMaxNitro, Filled(71));
		foreach (string key in new[] { GamePrefs.AllCarAcceleration, GamePrefs.AllCarHandling, GamePrefs.AllCarNitroConsumption,
			GamePrefs.carsUpgradeLevel_Acc, GamePrefs.carsUpgradeLevel_Speed, GamePrefs.carsUpgradeLevel_Handling, GamePrefs.carsUpgradeLevel_Nitro })
			RCC_PlayerPrefsX.SetIntArray(key, new int[Cars]);

		RCC_PlayerPrefsX.SetInt(GamePrefs.SuperCarLevel, 1);
		RCC_PlayerPrefsX.SetBool(GamePrefs.ShowHelpLevel, true);
		RCC_PlayerPrefsX.SetInt(GamePrefs.MusicStatus, 1);
		RCC_PlayerPrefsX.SetInt(GamePrefs.SoundStatus, 1);
		RCC_PlayerPrefsX.SetInt(GamePrefs.MultiplayerStageNum, 1);
	}

	static int[] FirstOpen(int length)
	{
		int[] a = new int[length];
		a[0] = 1;
		return a;
	}

	static int[] Filled(int value)
	{
		int[] a = new int[Cars];
		for (int i = 0; i < Cars; i++)
			a[i] = value;
		return a;
	}
}
