/*
 * Runs the loading screen. It pauses background music while enabled and loads the scene named in
 * NextScene asynchronously, updating a percentage label and slider each step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Monetization;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public Text LoadingText;
    public GameObject loadingImg;
    public Slider myslider;
    public static SceneLoader sceneloader;
    /// <summary>
    /// Set by callers before this scene loads; Start reads it once.
    /// </summary>
    public static string NextScene = string.Empty;

    float progress = 0f;

    void OnEnable()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.BGSource.Pause();
        }
    }
    void OnDisable()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.BGSource.UnPause();
        }
    }

    void Start()
    {
        sceneloader = this;
        StartCoroutine(LoadScene(NextScene));
    }

    public void LoadNextScene(string scenename)
    {
        StartCoroutine(LoadScene(scenename));
    }

    IEnumerator LoadScene(string scenename)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(scenename);
        // With activation held, Unity stops progress at 0.9, and activation is then allowed at
        // once.
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            // Maps 0 to 0.9 onto 0 to 1, so a raw 0.45 shows 50 %.
            progress = Mathf.Clamp01(async.progress / 0.9f);
            if (async.progress >= 0.9f)
            {

                async.allowSceneActivation = true;
            }

            LoadingText.text = LanguageHandler.GetCurrentLanguageText("Loading") + " " + Mathf.RoundToInt(progress * 100f) + " %";

            myslider.value = progress;

            yield return new WaitForSeconds(.001f);
        }
        LoadingText.text = "100%";
    }
}
