/*
 * Drives the multiplayer stage page through opening, betting, buying stages and recording wins,
 * and checks the saved prefs, the cash and the next scene each action leaves. Each test seeds
 * prefs and cash first, because OpenPage builds the page and it reads its state from those prefs
 * as it opens. Seconds and Frames then let the pager's timed moves and the scene loads finish
 * before the asserts. Unlocked and Progress read the page and prefs back in compact forms, so one
 * tuple assert covers several values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests : ScreenTest
{
	/// <summary>The multiplayer page: six stage buttons (lock at child 1) on the pager's content.</summary>
	static MultiplayerPageHandler OpenPage() => Open(AllSceneNames.MultiplayerSelectionPage, () =>
	{
		Add<LanguageHandler>();
		var page = Add<MultiplayerPageHandler>("MultiplayerPage");
		page.SwipeController = Add<SwipeControl>();
		page.SwipeController.content = Go("stages").transform;
		// Each of the six stage buttons gets two children; the second is the lock that Unlocked
		// reads.
		page.stage_Btns = Enumerable.Range(1, 6).Select(i => Kids(Go("stage" + i, page.SwipeController.content.gameObject), 2)).ToArray();
		page.seasonDetails = new GameObject[0];
		// Prices by stage index: stage 3 is index 2 at 6000, which the buy test straddles with
		// 5999 and 6000.
		page.BuyMultiplayerStagePrices = new[] { 0, 3000, 6000, 9000, 12000, 15000 };
		Fill(page);
		Kids(page.profile_Button, 1);
		// Both popups start hidden, so an assert that one is active proves the page opened it.
		page.conformPage.SetActive(false);
		page.NoCash.SetActive(false);
		return page;
	});

	/// <summary>
	/// One digit per stage, 1 when its lock child is hidden, so "110000" means stages 1 and 2 are
	/// open.
	/// </summary>
	static string Unlocked(MultiplayerPageHandler page) => string.Concat(page.stage_Btns.Select(b => Kid(b, 1).activeSelf ? 0 : 1));

	/// <summary>
	/// Reads stage, level status and boss wins as one tuple, so a single assert checks all three.
	/// </summary>
	static (int stage, int status, int bossWins) Progress => (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum),
		RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus), RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerOppLeadWins));

	[Fact]
	public void StageBetIsConfirmedAndRaced()
	{
		// Index 1 holds stage 2's stake; cash set to exactly that must end at 0 once the bet is
		// taken.
		int stake = GameController.BetAmount_AllStages[1];
		Cash = stake;
		Save(GamePrefs.MultiplayerStageNum, 2);
		Save(GamePrefs.MultiplayerLevelStatus, 1);
		Save(GamePrefs.MultiplayerTotalWins, 4);
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.MultiplayerStagesUnlocked, new[] { 1, 1, 0, 0, 0, 0, 0 });
		var page = OpenPage();
		Seconds(0.2f);
		// With stage 2 saved, the pager shows index 1, which is the stage minus one.
		Assert.Equal(("110000", "Total Wins : 4", 1), (Unlocked(page), page.totalWins.text, page.SwipeController.currentValue));
		Assert.True(GameController.IsMultiplayerLevel);

		page.MultiplayerLevelBtn(2);
		Active(true, page.conformPage);
		Assert.Equal("" + stake, page.betAmountTxt.text);
		Assert.InRange(GameController.MultiPlayersCount, 1, 4);
		page.conformBetBtn();
		Frames(1);
		// Status 1 on stage 2 gives race (2 - 1) * 6 + 1 + 1 = 8.
		Assert.Equal((0, 8), (Cash, GameController.currentLevel_MP));
		Assert.Equal(("LoadingPage", "GrandCanyonTheme_2"), (Scene, SceneLoader.NextScene));
	}

	[Fact]
	public void StageBetShortOfTheStakeShowsNoCash()
	{
		// One short of stage 3's stake, so the bet must stop at the no-cash popup.
		Cash = GameController.BetAmount_AllStages[2] - 1;
		var page = OpenPage();
		page.MultiplayerLevelBtn(3);
		Active(true, page.NoCash);
		Active(false, page.conformPage);
	}

	/// <summary>Both bet pages: the race is status + 1 within the stage's six levels, the boss's at most.</summary>
	[Theory]
	[InlineData(1, 0, 1, "GrandCanyonTheme_ICE")]
	[InlineData(2, 0, 7, "GrandCanyonTheme_1")]
	[InlineData(1, 6, 6, "GrandCanyonTheme_2")]
	[InlineData(3, 2, 15, "GrandCanyon_NightTheme")]
	[InlineData(6, 5, 36, "GrandCanyonTheme_ICE")]
	public void RaceIsTheStatusWithinTheStagesSixLevels(int stage, int status, int level, string scene)
	{
		// Level is (stage - 1) * 6 + min(status + 1, 6): stage 3 with status 2 gives 12 + 3 = 15,
		// while stage 1 with status 6 stays at 6.
		Save(GamePrefs.MultiplayerStageNum, stage);
		Save(GamePrefs.MultiplayerLevelStatus, status);
		Cash = 1000000;
		var page = OpenPage();
		// The PvP bet page is built separately and must reach the same race and scene as the
		// multiplayer page.
		var pvp = Host.Build(() => Add<UpdateBetTxt>(null, null, false));
		page.MultiplayerLevelBtn(stage);
		page.conformBetBtn();
		Assert.Equal((level, scene, 1000000 - GameController.BetAmount_AllStages[stage - 1]), (GameController.currentLevel_MP, SceneLoader.NextScene, Cash));
		(GameController.currentLevel_MP, SceneLoader.NextScene) = (0, "");
		// Race and next scene were cleared just before this call, so a match proves this page set
		// them itself.
		pvp.conformBetBtn();
		Assert.Equal((level, scene), (GameController.currentLevel_MP, SceneLoader.NextScene));
	}

	[Theory]
	[InlineData(5999, false)]
	[InlineData(6000, true)]
	public void StageIsBoughtWithCashAtItsPrice(int cash, bool bought)
	{
		Cash = cash;
		var page = OpenPage();
		page.buyMP_StageBtnClick(3);
		// Stage 3 is index 2; once bought it opens ("101000") and its 6000 price takes all the
		// cash, while one short changes nothing.
		Assert.Equal((bought ? "101000" : "100000", bought ? 0 : cash), (Unlocked(page), Cash));
		Assert.Equal(bought ? 1 : 0, Saved(GamePrefs.MultiplayerStagesUnlocked)[2]);
		Active(!bought, page.NoCash);
	}

	/// <summary>Wins count opponents up to 6 (the boss beaten once); from there they count boss wins up to 3.</summary>
	[Theory]
	[InlineData(0, 0, 1, 0)]
	[InlineData(5, 0, 6, 1)]
	[InlineData(6, 2, 6, 3)]
	[InlineData(6, 3, 6, 3)]
	public void WinAdvancesOpponentsThenBossWins(int status, int bossWins, int newStatus, int newBossWins)
	{
		// Rows: status 0 goes to 1; status 5 goes to 6 and counts the first boss win; at 6, boss
		// wins rise to 3 and then stay there.
		Save(GamePrefs.MultiplayerLevelStatus, status);
		Save(GamePrefs.MultiplayerOppLeadWins, bossWins);
		Save(GamePrefs.MultiplayerTotalWins, 7);
		OpenPage().PlayerVsPlayerWinHear();
		Assert.Equal((1, newStatus, newBossWins), Progress);
		// Total wins rise by one on every win, 7 to 8, whatever the status.
		Assert.Equal(8, RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerTotalWins));
	}

	[Fact]
	public void ThirdBossWinCompletesTheStageAndMovesToTheNext()
	{
		// Six opponents and three boss wins are already saved, so opening the page by itself
		// completes stage 1.
		Save(GamePrefs.MultiplayerLevelStatus, 6);
		Save(GamePrefs.MultiplayerOppLeadWins, 3);
		var page = OpenPage();
		Seconds(0.2f);
		Assert.Equal((2, 0, 0), Progress);
		// Stage 2 is unlocked, but the pager still shows stage 1 at first; two seconds later it
		// has moved to stage 2.
		Assert.Equal(("110000", 0), (Unlocked(page), page.SwipeController.currentValue));
		Seconds(2f);
		Assert.Equal(1, page.SwipeController.currentValue);
	}

	[Fact]
	public void ProfileAndShopHideTheStagesAndBackBringsThemBack()
	{
		// Stage 3 saved puts the pager at index 2, the value both back actions must restore.
		Save(GamePrefs.MultiplayerStageNum, 3);
		var page = OpenPage();
		Seconds(0.2f);
		var marker = Kid(page.profile_Button, 0);
		page.MyProfile_BtnClick();
		Active(true, marker, page.settingsPage);
		Active(false, page.MultiplayerLevelSel);
		// While the profile or the shop is shown, the pager is held at 5.
		Assert.Equal(5, page.SwipeController.currentValue);
		page.MyProfile_BtnClick();
		Assert.Equal(9, SwipeControl.mee.startValue);
		Seconds(0.2f);
		Active(true, page.MultiplayerLevelSel);
		Active(false, marker, page.settingsPage);
		Assert.Equal(2, page.SwipeController.currentValue);

		page.show_StoreShopPage("shop");
		Active(true, page.shopStorePage, page.Shop_backBtn);
		Active(false, page.MultiplayerLevelSel, page.backBtn, page.profile_Button);
		Assert.Equal(5, page.SwipeController.currentValue);
		page.Back_BtnClick_Shop();
		Seconds(0.2f);
		Active(true, page.MultiplayerLevelSel, page.backBtn, page.profile_Button);
		Active(false, page.shopStorePage, page.Shop_backBtn);
		Assert.Equal(2, page.SwipeController.currentValue);

		// Back from the page leads to car selection through the loading page.
		page.Back_BtnClick();
		Frames(1);
		Assert.Equal(("LoadingPage", "carSelection"), (Scene, SceneLoader.NextScene));
	}
}
