// The host's part: the scenes the start builds as the game's scenes hold them (the menu, with the objects
// that live across scenes, and the loading page), shared with the tests.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Names the same two scenes that Register hands to the host, in the same order.
	/// </summary>
	public static readonly string[] Built = { AllSceneNames.MenuPage, AllSceneNames.LoadingPage };

	/// <summary>
	/// Passes the host builder methods rather than built objects: each scene name, and the prefab
	/// path, gets a method that makes its objects when called.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene(AllSceneNames.MenuPage, Menu);
		Host.RegisterScene(AllSceneNames.LoadingPage, Loading);
		// Resources.Load asks the host for a prefab under a path before it looks for a text file,
		// so this path must match the one the game loads.
		Host.RegisterPrefab("GameControllerAndUI/GameController_UI_2", GameControllerUI);
	}

	/// <summary>
	/// LastingObjects runs only while SoundController.Instance tests false, so a later return to
	/// the menu builds just AddGameController and the canvas.
	/// </summary>
	public static void Menu()
	{
		if (!SoundController.Instance)
			LastingObjects();
		MenuCanvas();
	}

	// The objects that live across scenes come up with the game's first scene only.
	static void LastingObjects()
	{
		var sound = new GameObject("SoundController").AddComponent<SoundController>();
		// Every audio source goes on the SoundController's own object with playOnAwake off, so
		// none starts by itself; BGSource starts with no clip.
		sound.BGSource = Source(sound, null);
		Set(sound, "BgClips", new[] { Clip("Menu Theme 1"), Clip("Menu Theme 2") });
		Set(sound, "ButtonSource", Source(sound, Clip("Button")));
		Set(sound, "PopupAudioSource", Source(sound, null));
		Set(sound, "PopupProfileSound", Clip("Profile Popup"));

		// The plugin components share one object: PluginManager, first, removes a copy brought by a later menu.
		var plugins = new GameObject("Plugins");
		foreach (var t in new[] { typeof(PluginManager), typeof(InappPurchaseHandler), typeof(GameDataHandler), typeof(ServerDataHandler),
			typeof(BridgeManager_Caltavo), typeof(LocalNotificationHandler_CaltaVo), typeof(GooglePlayGamesHandler), typeof(UnityAnalyticsHandler_CaltaVo) })
			plugins.AddComponent(t);
		new GameObject("LanguageHandler").AddComponent<LanguageHandler>();
	}

	static void MenuCanvas()
	{
		new GameObject("AddGameController").AddComponent<AddGameController>();
		var canvas = new GameObject("MenuCanvas");
		var menu = canvas.AddComponent<MenuPageHandler>();
		menu.GameCashText = Child(canvas, "GameCashText").AddComponent<Text>();
		menu.GameCashText.text = "0";
		menu.PlayerRankText = Child(canvas, "PlayerRankText").AddComponent<Text>();
		menu.RankPercent = Child(canvas, "RankPercent").AddComponent<Image>();
		// Set finds fields by exact name: a renamed field makes GetField return null, and SetValue
		// then throws NullReferenceException; these six children are active.
		foreach (var name in new[] { "Header", "MenuEvents", "profile_Button", "SignInBtn", "Acc_Btn", "Lead_Btn" })
			Set(menu, name, Child(canvas, name));
		// These children are created inactive, so the pages, back buttons and popup stay hidden
		// until the menu shows them.
		foreach (var name in new[] { "settingsPage", "shopStorePage", "Shop_backBtn", "AchievementsPage", "RewardsPage", "RewardsBackBtn",
			"Mission_backBtn", "Profile_backBtn", "HelpPopup", "ArrowButton" })
			Set(menu, name, Child(canvas, name, false));
		// Created inactive under profile_Button; the menu keeps no reference to it.
		Child(menu.profile_Button, "OpenMarker", false);
		// These lines read menu.shopStorePage, which the loop above sets, so they must stay after
		// that loop.
		menu.StoreShopContent = Child(menu.shopStorePage, "StoreShopContent");
		menu.shopPosition = Child(menu.shopStorePage, "shopPosition");
		menu.storePosition = Child(menu.shopStorePage, "storePosition");
		// Only storePosition is moved; shopPosition keeps its default position.
		menu.storePosition.transform.position = new Vector3(-1000, 0, 0);
		// MenuEvents also comes from the first loop; SpecialEventHandler shares the canvas object
		// with MenuPageHandler.
		canvas.AddComponent<SpecialEventHandler>().eventTimerText = Child(menu.MenuEvents, "EventTimerText").AddComponent<Text>();
	}

	public static void Loading()
	{
		var canvas = new GameObject("LoadingCanvas");
		var loader = canvas.AddComponent<SceneLoader>();
		loader.loadingImg = Child(canvas, "loadingImg");
		loader.LoadingText = Child(canvas, "LoadingText").AddComponent<Text>();
		loader.myslider = Child(canvas, "Slider").AddComponent<Slider>();
	}

	/// <summary>
	/// Makes a new object on every call; its race pages and the popup start inactive, though the
	/// popup's own children are active.
	/// </summary>
	static GameObject GameControllerUI()
	{
		var ui = new GameObject("GameController_UI_2");
		var controller = ui.AddComponent<GameController>();
		ui.AddComponent<PlayAreaTotalUI>().gameController = controller;
		// The race's pages, hidden until a race shows them; the card unlock popup with its eight cards.
		foreach (var name in new[] { "RaceResultsPage", "CheckPointResultsPage", "TimerResultsPage", "SpecialEventFailPage", "LevelFailedPage",
			"RaceRewardsPage", "PlayerLevelPage", "ClaimRewardsPage", "UpgradePopup", "EleminatedBg", "TimeAdded" })
			Set(controller, name, Child(ui, name, false));
		var popup = Child(ui, "SpecialCarCardPopup", false).AddComponent<SpecialCarCardUnlockPopup>();
		foreach (var name in new[] { "LockedObj", "UnlockedObj", "ClaimBtn", "NextBtn", "cardIcon" })
			Set(popup, name, Child(popup.gameObject, name));
		// Card1 to Card8, numbered from 1, go under cardIcon, which the loop just above assigned.
		for (int i = 1; i <= 8; i++)
			Child(popup.cardIcon, "Card" + i);
		// The controller keeps the popup's object, not the component.
		controller.SpecialCarCardPopup = popup.gameObject;
		return ui;
	}

	/// <summary>
	/// Passing false to SetParent keeps the child's local position, rotation and scale instead of
	/// its world placement; the object is active unless active is false.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Adds the source to the owner's object and switches playOnAwake off before the clip is set.
	/// </summary>
	static AudioSource Source(Component owner, AudioClip clip)
	{
		var source = owner.gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.clip = clip;
		return source;
	}

	/// <summary>
	/// The clip carries only a name, no sound data.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };

	// As the inspector sets a serialized field, public or private.
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
