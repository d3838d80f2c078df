/*
 * Shows a loading overlay and loads the scene named by LevelName asynchronously, filling the bar
 * as the load progresses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelLoader : MonoBehaviour
{
    public GameObject LoadingScene;
    public Image LoadingBar;
    public string LevelName;

    public void LoadLevel()
    {
        StartCoroutine(LevelCoroutine(LevelName));
    }

    IEnumerator LevelCoroutine(string levelName)
    {
        LoadingScene.SetActive(true);
        AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
        async.allowSceneActivation = true;
        while (!async.isDone)
        {
            // While activation is pending, Unity's load progress stops at 0.9, so it is divided by
            // 0.9 to fill the bar.
            LoadingBar.fillAmount = async.progress / 0.9f;
            yield return null;
        }
        LoadingScene.SetActive(false);
    }
}
