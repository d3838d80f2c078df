using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits in the "AssetBundleSceneLoading" scene and loads the scene named before it was opened.
/// </summary>
public class AssetBundleSceneManager : MonoBehaviour
{
	static string sceneName;

	public static void SetSceneName(string name)
	{
		sceneName = name;
	}

	void Start()
	{
		SceneManager.LoadSceneAsync(sceneName);
	}
}
