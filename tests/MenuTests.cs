/*
 * Holds ScreenTest, the builders the screen tests share, and MenuTests, which exercises the main
 * menu scene. ScreenTest's helpers do several jobs: filling a handler's unset UI fields by
 * reflection, building child trees addressed by index paths, loading a scene whose objects a
 * callback makes, asserting active states, and reading and writing saved values through
 * RCC_PlayerPrefsX. MenuTests opens the menu with OpenMenu, optionally with plugin objects, then
 * calls handler methods directly or by name. It checks pages, flags, saved cash and the scene
 * queued behind LoadingPage.
 */
using System;
using System.Linq;
using System.Reflection;
using Device;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The builders the menu, level selection and multiplayer screens share.</summary>
public abstract class ScreenTest : GameTest
{
	/// <summary>Gives every empty GameObject, Text and Image field of the handler its own object; counters read "0" as in the scene.</summary>
	protected static T Fill<T>(T handler) where T : Component
	{
		// Public and private instance fields are both visited; only GameObject, Image and Text
		// fields are filled, other types stay null.
		foreach (var f in handler.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// Non-null fields are skipped, so objects a builder set beforehand survive; builders
			// therefore assign their own fields before calling Fill.
			if (f.GetValue(handler) != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(handler, Go(f.Name));
			else if (f.FieldType == typeof(Image)) f.SetValue(handler, Add<Image>(f.Name));
			else if (f.FieldType == typeof(Text)) { var t = Label(null, f.Name); t.text = "0"; f.SetValue(handler, t); }
		}
		return handler;
	}

	protected static GameObject Kids(GameObject go, int count, bool active = true)
	{
		// Children are named 0, 1, 2 and so on, and go is returned so calls can nest into deeper
		// trees.
		for (int i = 0; i < count; i++) Go("" + i, go, active);
		return go;
	}

	/// <summary>
	/// Walks child indices from go: Kid(icon, 1, 1) is the second child of the second child, and an
	/// index past the children fails in GetChild.
	/// </summary>
	protected static GameObject Kid(GameObject go, params int[] path) =>
		path.Aggregate(go.transform, (t, i) => t.GetChild(i)).gameObject;

	protected static Text[] Labels(int count) => Enumerable.Range(0, count).Select(i => Label()).ToArray();

	/// <summary>Loads the scene as the game would, its objects made by build.</summary>
	protected static T Open<T>(string scene, Func<T> build)
	{
		// The handler is caught when the scene's build callback runs, and stays default if it
		// never does.
		T handler = default;
		Host.RegisterScene(scene, () => handler = build());
		Host.LoadSceneNow(scene);
		return handler;
	}

	protected static void Active(bool on, params GameObject[] gos)
	{
		// The failure names the object and what went wrong, such as "Completed is hidden" when it
		// should show.
		foreach (var go in gos) Assert.True(go.activeSelf == on, go.name + (on ? " is hidden" : " is shown"));
	}

	protected static int Cash { get => RCC_PlayerPrefsX.GetInt(GamePrefs.GAME_CASH); set => RCC_PlayerPrefsX.SetInt(GamePrefs.GAME_CASH, value); }

	protected static void Save(string key, int value) => RCC_PlayerPrefsX.SetInt(key, value);

	/// <summary>A saved array of ten (a season's levels), the given values first.</summary>
	protected static void SaveTen(string key, params int[] first) =>
		RCC_PlayerPrefsX.SetIntArray(key, first.Concat(new int[10]).Take(10).ToArray());

	protected static int[] Saved(string key) => RCC_PlayerPrefsX.GetIntArray(key);
}

public class MenuTests : ScreenTest
{
	static MenuPageHandler OpenMenu(bool plugins = false) => Open(AllSceneNames.MenuPage, () =>
	{
		// With plugins, the three plugin objects are made before the menu handler.
		if (plugins)
			foreach (var t in new[] { typeof(PluginManager), typeof(BridgeManager_Caltavo), typeof(GameDataHandler) }) Go(t.Name).AddComponent(t);
		var menu = Fill(Add<MenuPageHandler>("Menu"));
		Kids(menu.profile_Button, 1);
		// The store position sits at x -800 so the store view can be told from the shop view at 0.
		menu.storePosition.transform.position = new Vector3(-800, 0, 0);
		return menu;
	});

	[Fact]
	public void PagesOpenAndCloseAsTheirButtonsSay()
	{
		Cash = 1200;
		Save(GamePrefs.PlayerRank, 3);
		// Rank progress is saved as 45 and shown as a fill of 0.45.
		Save(GamePrefs.PlayerNextRankPercent, 45);
		var m = OpenMenu();
		Frames(1);
		var marker = Kid(m.profile_Button, 0);
		var menuButtons = new[] { m.MenuEvents, m.profile_Button, m.SignInBtn, m.Acc_Btn, m.Lead_Btn };
		Active(false, m.ArrowButton, marker);

		m.MyProfile_BtnClick();
		Active(true, marker, m.settingsPage, m.Profile_backBtn);
		Active(false, menuButtons);
		m.MyProfile_BackBtn();
		// The profile back button brings the menu buttons back only after a delay; 1.1 s is past
		// it.
		Seconds(1.1f);
		Active(true, menuButtons);
		Active(false, marker, m.settingsPage, m.Profile_backBtn);
		Assert.Equal(("1200", "3", 0.45f), (m.GameCashText.text, m.PlayerRankText.text, m.RankPercent.fillAmount));

		m.show_StoreShopPage("store");
		// Store and shop each slide the content within 0.6 s, to -800 and 0.
		Seconds(0.6f);
		Active(true, m.shopStorePage, m.Shop_backBtn);
		Active(false, menuButtons);
		Assert.Equal(-800, m.StoreShopContent.transform.position.x, 1);
		m.show_StoreShopPage("shop");
		Seconds(0.6f);
		Assert.Equal(0, m.StoreShopContent.transform.position.x, 1);
		m.Back_BtnClick_Shop();
		Active(true, menuButtons);
		Active(false, m.shopStorePage, m.Shop_backBtn);

		// The event page also hides the header, which the other pages leave shown.
		m.SaturdayEvent_BtnClick();
		Active(true, m.AchievementsPage, m.Mission_backBtn);
		Active(false, menuButtons.Append(m.Header).ToArray());
		m.AccBack_BtnClick();
		Active(true, menuButtons.Append(m.Header).ToArray());
		Active(false, m.AchievementsPage, m.Mission_backBtn);

		m.showDailyBonus();
		Active(true, m.RewardsPage, m.RewardsBackBtn);
		m.ShowMenuHideRewards();
		Active(false, m.RewardsPage, m.RewardsBackBtn);
		Active(true, m.MenuEvents);

		m.showHelpPopup();
		Active(true, m.HelpPopup);
		Assert.True(GameController.HelpLevelPlaying);
	}

	[Theory]
	[InlineData(nameof(MenuPageHandler.Career_BtnClick), "LevelSelection", false, false)]
	[InlineData(nameof(MenuPageHandler.Multiplayer_BtnClick), "LevelSelection", true, false)]
	[InlineData(nameof(MenuPageHandler.SpecialEvent_BtnClick), "carSelection", false, true)]
	[InlineData(nameof(MenuPageHandler.Upgrade_BtnClick), "carSelection", false, false)]
	public void ModeButtonsSetTheirFlagsAndGoThroughTheLoadingPage(string button, string scene, bool multiplayer, bool specialEvent)
	{
		var m = OpenMenu();
		// Each flag starts opposite to what the button should leave, so the assertion proves the
		// button set it; HelpLevelPlaying and DirectToLevelSelPage start true for the same reason.
		GameController.IsMultiplayerLevel = !multiplayer;
		MenuPageHandler.SpecialEventPlaying = !specialEvent;
		GameController.HelpLevelPlaying = LevelSelectionHandler.DirectToLevelSelPage = true;
		Call(m, button);
		Frames(1);
		Assert.Equal(("LoadingPage", scene), (Scene, SceneLoader.NextScene));
		Assert.Equal((multiplayer, specialEvent, false), (GameController.IsMultiplayerLevel, MenuPageHandler.SpecialEventPlaying, GameController.HelpLevelPlaying));
		bool upgrade = button == nameof(MenuPageHandler.Upgrade_BtnClick);
		// Only the upgrade button sets upgradeBtnClick and leaves DirectToLevelSelPage false.
		Assert.Equal((upgrade, !upgrade), (MenuPageHandler.upgradeBtnClick, LevelSelectionHandler.DirectToLevelSelPage));
	}

	/// <summary>With no reward waiting, the rewards button plays the tutorial while it is due, or opens the garage when no car is owned.</summary>
	[Theory]
	[InlineData(0, true, "carSelection")]
	[InlineData(1, true, "GrandCanyonTheme_2")]
	[InlineData(1, false, "MenuPage")]
	public void RewardsButtonWithoutARewardLeadsToTutorialOrGarage(int firstCarOwned, bool tutorialDue, string scene)
	{
		// Without the first car the garage loads; with it and the tutorial due, its theme loads;
		// otherwise the menu stays.
		SaveTen(GamePrefs.totalCarsUnlocked, firstCarOwned);
		RCC_PlayerPrefsX.SetBool(GamePrefs.ShowHelpLevel, tutorialDue);
		var m = OpenMenu();
		m.ShowRewardsHideMenu();
		Frames(1);
		// A scene reached through LoadingPage is read from NextScene, any other from the current
		// scene.
		Assert.Equal(scene, Scene == "LoadingPage" ? SceneLoader.NextScene : Scene);
	}

	[Fact]
	public void FiftyCheatTapsAddFiftyMillionEachTime()
	{
		var m = OpenMenu();
		// Cash comes on every fiftieth tap: 49 leave 0, the 50th adds 50,000,000, and another 50
		// make 100,000,000, the label catching up within 1.1 s.
		for (int i = 0; i < 49; i++) m.OnCheatCodeClick();
		Assert.Equal(0, Cash);
		m.OnCheatCodeClick();
		Seconds(1.1f);
		Assert.Equal((50000000, "50000000"), (Cash, m.GameCashText.text));
		for (int i = 0; i < 50; i++) m.OnCheatCodeClick();
		Assert.Equal(100000000, Cash);
	}

	[Fact]
	public void UnlockAllOpensEverySeasonAndLevel()
	{
		// Every season and all ten levels of each are saved as 1.
		OpenMenu().UnlockAllSeasonsLevels();
		Assert.Equal(new[] { 1, 1, 1, 1 }, Saved(GamePrefs.totalSeasonsUnlocked));
		foreach (var key in new[] { GamePrefs.SeasonLevels_1, GamePrefs.SeasonLevels_2, GamePrefs.SeasonLevels_3, GamePrefs.SeasonLevels_4 })
			Assert.Equal(Enumerable.Repeat(1, 10), Saved(key));
	}

	/// <summary>What each outside button reaches: platform screens shown | shares | rating dialogs | addresses opened.</summary>
	[Theory]
	[InlineData(nameof(MenuPageHandler.ShowAchievements), "Achievements|0|0|")]
	[InlineData(nameof(MenuPageHandler.ShowLeaderBoards), "Leaderboard|0|0|")]
	[InlineData(nameof(MenuPageHandler.ShareBtn), "|1|0|")]
	[InlineData(nameof(MenuPageHandler.RateBtn), "|0|1|")]
	[InlineData(nameof(MenuPageHandler.FaceBookBtn), "|0|0|https://www.facebook.com/examplestudiogames/")]
	[InlineData(nameof(MenuPageHandler.TwitterBtn), "|0|0|https://twitter.com/ExampleStudioGames")]
	[InlineData(nameof(MenuPageHandler.YoutubeBtn), "|0|0|https://www.youtube.com/examplestudiogames")]
	public void OutsideButtonsReachTheirPlatformCall(string button, string reached)
	{
		var m = OpenMenu(plugins: true);
		// Screens are counted from before the call, so only those this button shows are joined;
		// shares, rating dialogs and opened addresses are compared whole.
		int screens = Social.ScreensShown.Count;
		Call(m, button);
		Assert.Equal(reached, string.Join(",", Social.ScreensShown.Skip(screens)) + "|" + NativeDevice.Shares.Count + "|"
			+ NativeDevice.RatingDialogs + "|" + string.Join(",", Host.OpenedUrls));
	}

	[Fact]
	public void FreeCashAddsTwoHundredFiftyWhenTheVideoEnds()
	{
		Cash = 100;
		var m = OpenMenu(plugins: true);
		// The video ends within 1.1 s here and adds 250: 100 becomes 350, and the label follows.
		m.FreeCash_BtnClick();
		Seconds(1.1f);
		Assert.Equal((350, "350"), (Cash, m.GameCashText.text));
	}
}
