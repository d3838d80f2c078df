/*
 * Animates rank progress on the results page. It adds progress points for a top-three finish, then
 * moves labels, a radial fill and a rotating glow from the old value to the new. State lives in
 * the saved PlayerNextRankPercent (0 to 100) and PlayerRank. OnEnable records starting values and
 * updates prefs, Animate starts the label tweens, and Update steps fill and glow each frame. Two
 * seconds later, checkLevel raises the rank and opens the popup once progress reaches 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerRankScript : MonoBehaviour
{
    public Text UserLevel;
    public Text RepsRemaining;
    public Text RepsCompleted;
    public Text UserLevel_1;
    public Image levelImage;

    public GameObject LevelIncreasePopup;

    public GameObject glowParticle;

    int prevUserLevel;
    int prevRepsComp;
    int prevRepsRem;
    /// <summary>
    /// Starting fill (0 to 1) and glow angle in degrees, taken from the saved percent before this
    /// race's points.
    /// </summary>
    float fillAmount;
    float fillParticle;

    int nowUserLevel;
    int nowRepsComp;
    int nowRepsRem;

    /// <summary>
    /// Targets for Update: fill fraction and glow angle after the points are added.
    /// </summary>
    float percent;
    float glowPercent;

    /// <summary>
    /// Current animated fill and glow angle, stepped each frame toward percent and glowPercent.
    /// </summary>
    float fillPercentTemp;
    float fillGlowPercentTemp;

    void OnEnable()
    {
        // A rank completed earlier and not cleared by the popup still reads 100, so it is reset
        // and the bar starts empty.
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent) >= 100)
        {
            RCC_PlayerPrefsX.SetInt(GamePrefs.PlayerNextRankPercent, 0);
        }

        prevUserLevel = RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerRank);
        prevRepsComp = RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent);
        prevRepsRem = 100 - RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent);
        UserLevel.text = string.Empty + prevUserLevel;
        RepsCompleted.text = string.Empty + prevRepsComp;
        RepsRemaining.text = string.Empty + prevRepsRem;
        fillAmount = RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent) / 100f;

        // Glow angle is percent × -360 / 100, so 40 gives -144 degrees and 100 gives one full
        // turn.
        fillParticle = RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent) * -360 / 100f;

        glowParticle.transform.localEulerAngles = new Vector3(0, 0, fillParticle);


        levelImage.fillAmount = fillAmount;


        fillPercentTemp = fillAmount;
        fillGlowPercentTemp = fillParticle;
		// Finish position 1, 2 or 3 adds 25, 20 or 15, and any other position adds nothing. The
		// total is then clamped to 100, so 90 + 25 stores 100.
		if (GameController.playerFinalRank_Common == 1) {
			RCC_PlayerPrefsX.SetInt (GamePrefs.PlayerNextRankPercent, RCC_PlayerPrefsX.GetInt (GamePrefs.PlayerNextRankPercent) + 25);
		} else if (GameController.playerFinalRank_Common == 2) {
			RCC_PlayerPrefsX.SetInt (GamePrefs.PlayerNextRankPercent, RCC_PlayerPrefsX.GetInt (GamePrefs.PlayerNextRankPercent) + 20);
		} else if (GameController.playerFinalRank_Common == 3) {
			RCC_PlayerPrefsX.SetInt (GamePrefs.PlayerNextRankPercent, RCC_PlayerPrefsX.GetInt (GamePrefs.PlayerNextRankPercent) + 15);
		}
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent) >= 100)
        {
            RCC_PlayerPrefsX.SetInt(GamePrefs.PlayerNextRankPercent, 100);
        }
        Animate();

        if (PluginManager.Instance)
        {
            PluginManager.Instance.SetReachedPage(AnalyticsHandler_CaltaVo.Page.Level_Completed);
        }
    }

    void Start()
    {
    }

    void Animate()
    {
        nowRepsComp = RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent);
        nowRepsRem = 100 - RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent);

        percent = RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent) / 100f;
        glowPercent = RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent) * -360 / 100f;

        // The completed count starts after 0.8 s and the remaining count after 1.3 s, each
        // tweening for 1 s through its named update method.
        iTween.ValueTo(gameObject, iTween.Hash("from", prevRepsComp, "to", nowRepsComp, "time", 1f, "delay", 0.8f, "onupdatetarget", this.gameObject, "onupdate", "UserRepsCompUpdate", "easetype", iTween.EaseType.easeOutQuad));

        iTween.ValueTo(gameObject, iTween.Hash("from", prevRepsRem, "to", nowRepsRem, "time", 1f, "delay", 1.3f, "onupdatetarget", this.gameObject, "onupdate", "UserremRepsUpdate", "easetype", iTween.EaseType.easeOutQuad));

        // checkLevel runs at 2 s, after the new progress is already saved.
        Invoke("checkLevel", 2f);
    }
    /// <summary>
    /// Steps are 0.002 of fill and 0.72 degrees (0.002 × 360) per frame, so fill and glow stay in
    /// step; 0.40 to 0.65 takes about 125 frames. Because the tests use &lt;= and &gt;=, each can
    /// pass its target by one step, and speed follows frame rate.
    /// </summary>
    void Update()
    {
        if (fillPercentTemp <= percent)
        {
            fillPercentTemp += 0.002f;
        }
        levelImage.fillAmount = fillPercentTemp;

        if (fillGlowPercentTemp >= glowPercent)
        {
            fillGlowPercentTemp -= 0.72f;
        }

        glowParticle.transform.localEulerAngles = new Vector3(0, 0, fillGlowPercentTemp);
    }

    void UserRepsCompUpdate(int newValue)
    {
        RepsCompleted.text = string.Empty + newValue;
    }
    void UserremRepsUpdate(int newValue)
    {
        RepsRemaining.text = string.Empty + newValue;
    }
    void UserLevelUpdate(int newValue)
    {
        UserLevel.text = string.Empty + newValue;
    }

    /// <summary>
    /// Acts only when progress reached 100. It raises the saved rank, tweens the level label from
    /// the old rank and shows the popup 0.5 s later. Progress stays at 100 until
    /// closeLevelIncreasePopup or the next OnEnable resets it.
    /// </summary>
    void checkLevel()
    {
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent) >= 100)
        {
            print("CheckLevel-----------");
            RCC_PlayerPrefsX.SetInt(GamePrefs.PlayerRank, RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerRank) + 1);
            nowUserLevel = RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerRank);
            iTween.ValueTo(gameObject, iTween.Hash("from", prevUserLevel, "to", nowUserLevel, "time", 1f, "delay", 0f, "onupdatetarget", this.gameObject, "onupdate", "UserLevelUpdate", "easetype", iTween.EaseType.easeOutQuad));
            Invoke("showLevelIncreased", 0.5f);
            UserLevel_1.text = string.Empty + nowUserLevel;
        }

    }

    void showLevelIncreased()
    {
        LevelIncreasePopup.gameObject.SetActive(true);
    }
    /// <summary>
    /// Clears a full bar to 0 so the next results page starts a fresh rank.
    /// </summary>
    public void closeLevelIncreasePopup()
    {
        LevelIncreasePopup.gameObject.SetActive(false);

        if (RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent) >= 100)
        {
            RCC_PlayerPrefsX.SetInt(GamePrefs.PlayerNextRankPercent, 0);
        }
    }

    /// <summary>
    /// Hands over to GameController's claim rewards page and shows an interstitial when a
    /// PluginManager exists.
    /// </summary>
    public void NextBtnClicked()
    {
        gameObject.SetActive(false);
        GameController.mee.ClaimRewardsPage.gameObject.SetActive(true);

        if (PluginManager.Instance)
        {
            PluginManager.Instance.ShowLevelCompletedInterstitialAd();
        }
    }
}
