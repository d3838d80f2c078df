/*
 * Tests the level selection screen in career and PvP modes, building its scene in code with
 * OpenLevelSelection: four seasons of three level buttons, star labels, season buttons and three
 * PvP stage panels made by Panel. Career tests seed saved stars, levels, cash and stage through
 * the ScreenTest helpers, call the handler's button methods, and assert which objects are active,
 * what labels read and which scene is queued. PvP tests set IsMultiplayerLevel before opening so
 * exactly one stage panel shows, and read opponent progress as a digit string through Marks. The
 * last two tests build the searching scroll and the opponent picture on their own.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : ScreenTest
{
	/// <summary>A stage's PvP panel: five opponent icons (0: head group and head spot, 1: card with its unknown cover at 1/1, 2: beaten mark).</summary>
	static UpdateBetTxt Panel(int stage)
	{
		// Fill gives the panel its own object for every unset GameObject, Text and Image field, so
		// the lines below can add children and states to them; the panel is made inactive so the
		// handler alone decides which stage shows.
		var p = Fill(Add<UpdateBetTxt>("PvP_" + stage, null, false));
		p.MultiplayerStage = stage;
		p.BetAmountTxt_All = Labels(2);
		for (int i = 0; i < 5; i++)
		{
			// Each icon gets three children; the head and card children get two each so that
			// Kid(icon, 1, 1) reaches the unknown cover Marks reads.
			var icon = Kids(Go("icon" + i, p.OpponentIcons), 3);
			Kids(Kid(icon, 0), 2);
			Kids(Kid(icon, 1), 2);
			// The beaten mark starts hidden, so a 1 in the first half of Marks can only come from
			// the panel's own code.
			Kid(icon, 2).SetActive(false);
		}
		Kids(p.OpponentDescription, 5, false);
		foreach (var go in new[] { p.Completed, p.PlaceBetBtn, p.PlaceBetBtn2, p.BossCompletedImg, p.BossEntryDescription, p.PlaceBetConform })
			go.SetActive(false);
		// The picture target sits at (500, 200); BackStepsUndoEachPvPScreen expects an opponent
		// icon to travel here and later return to (0, 0).
		p.RacerPicMovePos.transform.position = new Vector3(500, 200, 0);
		return p;
	}

	/// <summary>
	/// Registers and loads the level selection scene, adding a LanguageHandler before the selection
	/// handler. Level buttons carry 1-based season and level numbers through LevelStarsGained and
	/// three stars under child 0, while child 2 serves as the lock the tests read.
	/// </summary>
	static LevelSelectionHandler OpenLevelSelection() => Open(AllSceneNames.LevelSelectionPage, () =>
	{
		Add<LanguageHandler>();
		var h = Add<LevelSelectionHandler>("LevelSelection");
		h.levelConformationPage = Go("levelConformationPage", null, false);
		var ev = Fill(h.levelConformationPage.AddComponent<EventController>());
		Kids(ev.AllEventsObject, 7);
		Kids(ev.seasonImage, 4);
		h.SeasonsList = new GameObject[4];
		h.AllLevelsParentsList = new GameObject[4];
		h.SelectSeasonBtnsList = new GameObject[4];
		for (int s = 0; s < 4; s++)
		{
			h.SeasonsList[s] = Go("season" + s);
			h.AllLevelsParentsList[s] = Go("levels", h.SeasonsList[s]);
			h.SelectSeasonBtnsList[s] = Kids(Go("seasonBtn" + s), 2);
			for (int l = 0; l < 3; l++)
			{
				var button = Kids(Go("level" + l, h.AllLevelsParentsList[s]), 3);
				button.AddComponent<Button>();
				var stars = button.AddComponent<LevelStarsGained>();
				(stars.SeasonNum, stars.LevelNum) = (s + 1, l + 1);
				stars.stars = Kids(Kid(button, 0), 3).transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
			}
		}
		// Stars needed and cash price per season, index 0 for the first season; the tests below
		// lean on season 2's threshold of 10 and price of 5000.
		h.starsReqToUnlockSeason = new[] { 0, 10, 25, 45 };
		h.SeasonsPrices = new[] { 0, 5000, 10000, 20000 };
		(h.starsNeedDisplay, h.starsReqTxt, h.starsGainedInThisTheme) = (Labels(4), Labels(4), Labels(4));
		// Three PvP panels for stages 1 to 3, with their texts inactive, so the tests can check
		// which single one the handler turns on.
		h.AllPvP_List = new[] { Panel(1).gameObject, Panel(2).gameObject, Panel(3).gameObject };
		h.AllPvP_Txt = new[] { Go("pvpTxt1", null, false), Go("pvpTxt2", null, false), Go("pvpTxt3", null, false) };
		// Fill comes after the explicit assignments so only the still-unset fields get generated
		// objects; the popups and the no cash image are then hidden.
		Fill(h);
		Kids(h.profile_Button, 1, false);
		h.ThemeUnlockedPopup.SetActive(false);
		h.NoCashImg.SetActive(false);
		return h;
	});

	static UpdateBetTxt OpenPvP(out LevelSelectionHandler h)
	{
		// The multiplayer flag is set before loading because the scene is opened in PvP mode from
		// it; Single then demands exactly one active stage panel.
		GameController.IsMultiplayerLevel = true;
		h = OpenLevelSelection();
		return h.AllPvP_List.Single(p => p.activeSelf).GetComponent<UpdateBetTxt>();
	}

	/// <summary>Beaten marks, then unknown covers, one digit an opponent.</summary>
	static string Marks(UpdateBetTxt p) =>
		string.Concat(p.OpponentIcons.transform.Cast<Transform>().Select(t => Kid(t.gameObject, 2).activeSelf ? 1 : 0)) + "|"
		+ string.Concat(p.OpponentIcons.transform.Cast<Transform>().Select(t => Kid(t.gameObject, 1, 1).activeSelf ? 1 : 0));

	// ---- career

	[Fact]
	public void CareerLevelShowsItsPageAndPlaysItsTheme()
	{
		// Season 1's first two levels are saved open with 3 and 2 stars, and season 4's second
		// level gets one star, six stars in all.
		SaveTen(GamePrefs.SeasonLevels_1, 1, 1);
		SaveTen(GamePrefs.SeasonLevelStars_1, 3, 2);
		SaveTen(GamePrefs.SeasonLevelStars_4, 0, 1);
		var h = OpenLevelSelection();
		Active(true, h.SeasonSelectionPage, h.seasonSelectionTxt, h.profile_Button, h.backBtn_1);
		// Ten levels of three stars make 30 per season: 3 + 2 gives 5 for season 1 and 1 for
		// season 4.
		Assert.Equal(new[] { "5 / 30", "0 / 30", "0 / 30", "1 / 30" }, h.starsGainedInThisTheme.Select(t => t.text));
		// Stars still needed are the thresholds 0, 10, 25, 45 less all six earned: 10 - 6 = 4, 25
		// - 6 = 19, 45 - 6 = 39, while the first season reads 0 rather than a negative.
		Assert.Equal(new[] { "0", "4", "19", "39" }, h.starsReqTxt.Select(t => t.text));

		// selectedSeason takes the 1-based season, so 1 opens SeasonsList[0].
		h.selectedSeason(1);
		Active(true, h.SeasonsList[0], h.backBtn_2);
		Active(false, h.SeasonSelectionPage, h.profile_Button, h.backBtn_1, h.SeasonsList[1]);
		// Open or locked (lock at child 2), and the stars earned.
		Assert.Equal(new[] { "True False 3", "True False 2", "False True 0" }, h.AllLevelsParentsList[0].transform.Cast<Transform>()
			.Select(b => b.GetComponent<Button>().interactable + " " + Kid(b.gameObject, 2).activeSelf + " " + b.GetComponent<LevelStarsGained>().stars.Count(s => s.activeSelf)));

		// Level 2 of season 1 is global level 2, and its page reads LEVEL 2 with a reward of
		// 750.00.
		h.openConformationPage(2);
		var ev = h.levelConformationPage.GetComponent<EventController>();
		Assert.Equal((2, "LEVEL 2", "750.00"), (GameController.currentLevel, ev.eventNumber.text, ev.EventRewardMoney.text));
		Active(true, Kid(ev.seasonImage, 1), Kid(ev.AllEventsObject, 1));
		Active(false, Kid(ev.seasonImage, 0), Kid(ev.AllEventsObject, 0));
		// loadLevel goes through LoadingPage after a frame, with the level's theme queued as the
		// next scene.
		h.loadLevel();
		Frames(1);
		Assert.Equal(("LoadingPage", "GrandCanyonTheme_2"), (Scene, SceneLoader.NextScene));
	}

	/// <summary>
	/// The global level is ten per season plus the level: season 2 level 3 gives 10 + 3 = 13,
	/// season 3 level 2 gives 22, season 4 level 1 gives 31.
	/// </summary>
	[Theory]
	[InlineData(2, 3, 13, "3000.00", "GrandCanyonTheme_1")]
	[InlineData(3, 2, 22, "2750.00", "GrandCanyon_NightTheme")]
	[InlineData(4, 1, 31, "3000.00", "GrandCanyonTheme_ICE")]
	public void LevelsRunOnTenASeasonAndPlayTheirTheme(int season, int level, int globalLevel, string reward, string scene)
	{
		var h = OpenLevelSelection();
		h.selectedSeason(season);
		h.openConformationPage(level);
		var ev = h.levelConformationPage.GetComponent<EventController>();
		Assert.Equal((globalLevel, "LEVEL " + level, reward), (GameController.currentLevel, ev.eventNumber.text, ev.EventRewardMoney.text));
		h.loadLevel();
		Frames(1);
		Assert.Equal(scene, SceneLoader.NextScene);
	}

	/// <summary>Returning to the scene reopens the last season's levels, unless a season opened on this visit.</summary>
	[Theory]
	[InlineData(9, 2, false, false, false)]
	[InlineData(10, 1, false, false, false)]
	[InlineData(10, 2, false, true, true)]
	[InlineData(10, 2, true, true, false)]
	public void SeasonOpensWithItsStarsAndStageAndSaysSoOnce(int stars, int stage, bool openBefore, bool open, bool popup)
	{
		// Nine stars in season 1 plus stars - 9 on season 3's first level make the total the stars
		// argument: 9 leaves season 2 one short of 10, and 10 meets it.
		SaveTen(GamePrefs.SeasonLevelStars_1, 3, 3, 3);
		SaveTen(GamePrefs.SeasonLevelStars_3, stars - 9);
		// The PvP stage counts too: with 10 stars but stage 1 the season stays shut.
		Save(GamePrefs.MultiplayerStageNum, stage);
		// A season saved as open beforehand stays open but raises no popup.
		if (openBefore) RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalSeasonsUnlocked, new[] { 1, 1, 0, 0 });
		// DirectToLevelSelPage makes the scene reopen on season 1's levels, which the popup then
		// replaces.
		LevelSelectionHandler.DirectToLevelSelPage = true;
		var h = OpenLevelSelection();
		Assert.Equal(open ? 1 : 0, Saved(GamePrefs.totalSeasonsUnlocked)[1]);
		Active(open, Kid(h.SelectSeasonBtnsList[1], 0));
		Active(!open, Kid(h.SelectSeasonBtnsList[1], 1));
		// The remaining-stars text reads 1 with nine stars and 0 once ten are reached.
		Assert.Equal(stars < 10 ? "1" : "0", h.starsReqTxt[1].text);
		// The popup must still be hidden at 1.4 s and up by 1.6 s, when the season page shows
		// instead of season 1's levels.
		Seconds(1.4f);
		Active(false, h.ThemeUnlockedPopup);
		Seconds(0.2f);
		Active(popup, h.ThemeUnlockedPopup, h.SeasonSelectionPage);
		Active(!popup, h.SeasonsList[0]);
	}

	/// <summary>
	/// Buying needs cash strictly over the price: 5000 against a 5000 price leaves the season shut
	/// and the cash untouched, while 5001 opens it and leaves 1.
	/// </summary>
	[Theory]
	[InlineData(4999, false)]
	[InlineData(5000, false)]
	[InlineData(5001, true)]
	public void SeasonIsBoughtWithMoreCashThanItsPrice(int cash, bool bought)
	{
		Cash = cash;
		var h = OpenLevelSelection();
		// buySeasonBtnClick takes the 1-based season, so 2 is the one priced 5000 and saved at
		// index 1.
		h.buySeasonBtnClick(2);
		Assert.Equal(bought ? 1 : 0, Saved(GamePrefs.totalSeasonsUnlocked)[1]);
		Active(bought, Kid(h.SelectSeasonBtnsList[1], 0));
		Assert.Equal(bought ? 1 : cash, Cash);
		h.selectedSeason(2);
		// Bought or not, the season's first level button is interactable and its second is not.
		Assert.Equal(new[] { true, false }, h.AllLevelsParentsList[1].transform.Cast<Transform>().Take(2).Select(b => b.GetComponent<Button>().interactable));
	}

	[Fact]
	public void ProfileShopAndBackLeadWhereTheySay()
	{
		var h = OpenLevelSelection();
		var marker = Kid(h.profile_Button, 0);
		h.MyProfile_BtnClick();
		Active(true, marker, h.settingsPage, h.backBtn_3);
		// The profile button toggles: a second click closes settings and returns to the season
		// page.
		h.MyProfile_BtnClick();
		Active(false, marker, h.settingsPage, h.backBtn_3);
		Active(true, h.SeasonSelectionPage);

		h.selectedSeason(2);
		h.openConformationPage(1);
		h.closeConformationPage();
		Active(false, h.levelConformationPage);
		h.show_StoreShopPage("shop");
		Active(true, h.shopStorePage, h.Shop_backBtn);
		Active(false, h.backBtn_2);
		// Back from the shop returns to where it was opened: here the season's levels, further
		// down the season page.
		h.backBtn_store();
		Active(true, h.SeasonsList[1], h.backBtn_2);
		Active(false, h.shopStorePage, h.Shop_backBtn, h.profile_Button);

		h.openSeasonsPage();
		Active(true, h.SeasonSelectionPage, h.profile_Button, h.backBtn_1);
		Active(false, h.SeasonsList[1], h.backBtn_2);
		// After openSeasonsPage the flag reads false, so the next visit starts on the season page.
		Assert.False(LevelSelectionHandler.DirectToLevelSelPage);
		h.show_StoreShopPage("store");
		Active(false, h.profile_Button, h.backBtn_1);
		h.backBtn_store();
		Active(true, h.SeasonSelectionPage, h.profile_Button, h.backBtn_1);

		h.OpenUpgradePage();
		Assert.Equal("carSelection", SceneLoader.NextScene);
		h.loadMenuPage();
		Frames(1);
		Assert.Equal(("LoadingPage", "MenuPage"), (Scene, SceneLoader.NextScene));
	}

	// ---- multiplayer pages

	[Fact]
	public void PvPBetIsPlacedConfirmedAndRaced()
	{
		// The stake is the first stage's bet; cash equal to it lets the bet through and spends it
		// all, ending at 0.
		int stake = GameController.BetAmount_AllStages[0];
		Cash = stake;
		// Status 2 means two opponents beaten: Marks reads 11000 for beaten marks and 11011 for
		// covers, the third opponent uncovered.
		Save(GamePrefs.MultiplayerLevelStatus, 2);
		PlayerPrefs.SetString("PlayerName", "Ace");
		var p = OpenPvP(out var h);
		Active(true, h.AllPvP_List[0], h.AllPvP_Txt[0], h.BackBtnFromPvP_1, p.PlaceBetBtn);
		Active(false, h.SeasonSelectionPage, h.SeasonsList[0], p.Completed);
		// The total win is twice the stake.
		Assert.Equal(("" + stake, "" + stake * 2, "Ace"), (p.BetAmountTxt_All[0].text, p.TotalWinTxt.text, p.PlayerNameTxt.text));
		Assert.Equal("11000|11011", Marks(p));

		// MultiplayerLevelBtn brings the next opponent, index 2, forward, hiding the other icons
		// and swapping to the second bet button and back button.
		p.MultiplayerLevelBtn();
		Active(true, Kid(p.OpponentDescription, 2), Kid(p.OpponentIcons, 2), p.PlaceBetBtn2, h.BackBtnFromPvP_2);
		Active(false, Kid(p.OpponentIcons, 0), Kid(p.OpponentIcons, 4), p.PlaceBetBtn, h.BackBtnFromPvP_1);
		p.PvP_OpenConformationPage();
		// The confirmation page comes after a delay; 2.1 s is past it.
		Seconds(2.1f);
		Active(true, p.PlaceBetConform, h.BackBtnFromPvP_Conform);
		Active(false, p.PvP_FirstScreen, h.NoCashImg);
		Assert.Equal(("" + stake, "" + stake * 2), (p.HeroBetTxt.text, p.TotalWinTxt.text));

		// Confirming takes the stake and sets the multiplayer level to 2 + 1 = 3, then loads its
		// theme through LoadingPage.
		p.conformBetBtn();
		Frames(1);
		Assert.Equal((0, 3), (Cash, GameController.currentLevel_MP));
		Assert.Equal(("LoadingPage", "GrandCanyonTheme_2"), (Scene, SceneLoader.NextScene));
	}

	[Fact]
	public void PvPBetShortOfTheStakeShowsNoCash()
	{
		// One short of the stake: the no cash image shows and the first screen stays.
		Cash = GameController.BetAmount_AllStages[0] - 1;
		var p = OpenPvP(out var h);
		p.MultiplayerLevelBtn();
		p.PvP_OpenConformationPage();
		Active(true, h.NoCashImg, p.PvP_FirstScreen);
		Active(false, p.PlaceBetConform);
	}

	/// <summary>Two seasons open show the stage 2 panel; it is compared with the saved stage.</summary>
	[Theory]
	[InlineData(1, false, false, "00000|11111", "0")]
	[InlineData(2, false, true, "00000|01111", "0")]
	[InlineData(3, true, false, "11111|11111", "3/3")]
	public void StagePanelIsAheadCurrentOrBeaten(int savedStage, bool beaten, bool bet, string marks, string bossWins)
	{
		// Seasons 1 and 2 open give the stage 2 panel. Saved stage 1 leaves it ahead (all covered,
		// no bet), 2 makes it current (first opponent uncovered, bet open), 3 marks it beaten with
		// 3/3 boss wins.
		Save(GamePrefs.MultiplayerStageNum, savedStage);
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalSeasonsUnlocked, new[] { 1, 1, 0, 0 });
		var p = OpenPvP(out _);
		Assert.Equal(2, p.MultiplayerStage);
		Active(beaten, p.Completed, p.BossCompletedImg);
		Active(bet, p.PlaceBetBtn);
		Assert.Equal((marks, bossWins), (Marks(p), p.BossWinTimesTxt.text));
	}

	/// <summary>Before the first boss win the boss comes on after 1.5 s; after it at once.</summary>
	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	public void BossFollowsTheFiveOpponentsAndBackReturnsThem(int bossWins)
	{
		// Status 5 with no boss wins, or 6 with two, both leave all five opponents marked beaten.
		Save(GamePrefs.MultiplayerLevelStatus, bossWins == 0 ? 5 : 6);
		Save(GamePrefs.MultiplayerOppLeadWins, bossWins);
		var p = OpenPvP(out var h);
		Assert.Equal("11111|11111", Marks(p));
		// The boss description is up at once only with boss wins; otherwise it appears by 1.6 s.
		Active(bossWins > 0, p.BossEntryDescription);
		Seconds(1.6f);
		Active(true, p.BossEntryDescription, p.PlaceBetBtn2, h.BackBtnFromPvP_2);
		Active(false, p.PlaceBetBtn, Kid(p.OpponentIcons, 0));
		Assert.Equal(bossWins + "/3", p.BossWinTimesTxt.text);

		// Back from the boss restores the first icon and the first bet button; the description is
		// gone 0.3 s later.
		h.BackBtn_FromPvP_2();
		Active(true, Kid(p.OpponentIcons, 0), p.PlaceBetBtn, h.BackBtnFromPvP_1);
		Active(false, p.PlaceBetBtn2, h.BackBtnFromPvP_2);
		Seconds(0.3f);
		Active(false, p.BossEntryDescription);
	}

	[Fact]
	public void BackStepsUndoEachPvPScreen()
	{
		int stake = GameController.BetAmount_AllStages[0];
		Cash = stake;
		// Status 1 makes the second opponent, icon 1, the next one; within 0.6 s it reaches the
		// picture target at (500, 200).
		Save(GamePrefs.MultiplayerLevelStatus, 1);
		var p = OpenPvP(out var h);
		var icon = Kid(p.OpponentIcons, 1).transform;
		p.MultiplayerLevelBtn();
		Seconds(0.6f);
		Assert.Equal((500f, 200f), (icon.position.x, icon.position.y));
		p.PvP_OpenConformationPage();

		h.BackBtn_FromPvP_ConformPage();
		Active(true, p.PvP_FirstScreen, h.BackBtnFromPvP_2);
		Active(false, p.PlaceBetConform, h.BackBtnFromPvP_Conform);
		h.BackBtn_FromPvP_2();
		Seconds(0.6f);
		Active(true, Kid(p.OpponentIcons, 0), p.PlaceBetBtn, h.BackBtnFromPvP_1);
		Active(false, p.PlaceBetBtn2, h.BackBtnFromPvP_2);
		// Going back brings the icon to (0, 0) within 0.6 s.
		Assert.Equal((0f, 0f), (icon.position.x, icon.position.y));
		h.BackBtn_FromPvP_1();
		Active(true, h.SeasonsList[0], h.backBtn_2);
		Active(false, p.gameObject, h.AllPvP_Txt[0], h.BackBtnFromPvP_1);
		h.show_StoreShopPage("shop");
		h.backBtn_store();
		Active(true, h.SeasonsList[0], h.backBtn_2);
		// No bet was confirmed, so backing out of every screen leaves the cash as it was.
		Assert.Equal(stake, Cash);
	}

	[Fact]
	public void ThirdBossWinCompletesTheStage()
	{
		// Three boss wins at status 6 complete the stage on opening: the saved stage reads 2,
		// status and boss wins reset to 0, and the second of seven stage slots opens.
		Save(GamePrefs.MultiplayerLevelStatus, 6);
		Save(GamePrefs.MultiplayerOppLeadWins, 3);
		var p = OpenPvP(out _);
		Assert.Equal((2, 0, 0), (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum),
			RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus), RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerOppLeadWins)));
		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0 }, Saved(GamePrefs.MultiplayerStagesUnlocked));
		Active(true, p.Completed, p.BossCompletedImg);
		Assert.Equal("3/3", p.BossWinTimesTxt.text);
	}

	[Fact]
	public void SearchingStopsOnADrawnOpponent()
	{
		// Within 15.2 s the scroll stops on a single drawn opponent and shows its name, its y
		// resting on a multiple of 100 from 500 to 1900.
		var scroll = Host.Build(() => { var s = Add<SearchingScroll>(); s.opponentNamrTxt = Label(); return s; });
		Seconds(15.2f);
		int drawn = Assert.Single(GameController.OpponentFinalNames);
		Assert.Equal(MenuPageHandler.PvP_OpponentNames[drawn], scroll.opponentNamrTxt.text);
		int y = Mathf.RoundToInt(scroll.transform.localPosition.y);
		Assert.True(y >= 500 && y <= 1900 && y % 100 == 0, "stopped at " + y);
	}

	[Theory]
	[InlineData(3, 3)]
	[InlineData(6, 5)]
	public void OpponentPictureIsTheNextOpponentOrTheBoss(int status, int shown)
	{
		// The picture has six portraits; status 3 shows child 3 and status 6 shows child 5, the
		// last.
		Save(GamePrefs.MultiplayerLevelStatus, status);
		var pic = Host.Build(() => Kids(Add<ShowOpponentPic>(null, null, false).gameObject, 6, false));
		pic.SetActive(true);
		Assert.Equal(shown, Enumerable.Range(0, 6).Single(i => Kid(pic, i).activeSelf));
	}
}
