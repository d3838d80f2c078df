/*
 * Keeps the game's saved data in one GameData object. Awake loads it from the JSON file at
 * LocalGameDataPath, or starts a new one when no file exists. Save writes it back, and it runs
 * whenever the app pauses or quits.
 */
using System.IO;
using UnityEngine;

public class GameDataHandler : MonoBehaviour
{
	public static GameDataHandler Instance;

	public GameData GameData;

	private void Awake()
	{
		Instance = this;
		if (File.Exists(GameConstants_CaltaVo.LocalGameDataPath))
		{
			GameData = JsonUtility.FromJson<GameData>(File.ReadAllText(GameConstants_CaltaVo.LocalGameDataPath));
		}
		else
		{
			GameData = new GameData();
		}
	}

	public void Save()
	{
		File.WriteAllText(GameConstants_CaltaVo.LocalGameDataPath, JsonUtility.ToJson(GameData));
	}

	private void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			Save();
		}
	}

	private void OnApplicationQuit()
	{
		Save();
	}
}
