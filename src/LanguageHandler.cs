using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Localization;

public class LanguageHandler : MonoBehaviour
{
	public static LanguageHandler Instance;

	public static int currentLanguageIndex;

	public static List<Observer> observers = new List<Observer>();

	/// <summary>
	/// True until the first scene is in: observers enabled before then may wake before this
	/// handler has read the languages, so they wait for OnSceneLoaded.
	/// </summary>
	public static bool isSceneLoading = true;

	List<Language> languages = new List<Language>();

	void Awake()
	{
		if (Instance)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		currentLanguageIndex = PlayerPrefs.GetInt(GameConstants_CaltaVo.LANGUAGE_INDEX);

		// Header "KEY,<language>,<language>..."; then one row a key, one column a language.
		string[] rows = Resources.Load<TextAsset>("Languages").text.Split('\n');
		string[] names = rows[0].Trim().Split(',');
		for (int i = 1; i < names.Length; i++)
		{
			languages.Add(new Language(names[i]));
		}
		for (int r = 1; r < rows.Length; r++)
		{
			string[] cells = rows[r].Trim().Split(',');
			for (int i = 1; i < cells.Length; i++)
			{
				languages[i - 1].SetKeyValue(cells[0], cells[i]);
			}
		}
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		isSceneLoading = false;
		UpdateObservers();
	}

	public static string GetCurrentLanguageText(string key)
	{
		return Instance.languages[currentLanguageIndex].ValueOfKey(key);
	}

	/// <summary>
	/// Takes the language's name as the dropdown shows it.
	/// </summary>
	public void SetLanguageIndex(string languageName)
	{
		currentLanguageIndex = languages.FindIndex(language => language.name == languageName.ToUpper().Trim());
		PlayerPrefs.SetInt(GameConstants_CaltaVo.LANGUAGE_INDEX, currentLanguageIndex);
		UpdateObservers();
	}

	void UpdateObservers()
	{
		foreach (Observer observer in observers)
		{
			observer.OnLanguageChanged(GetCurrentLanguageText(observer.key));
		}
	}
}
