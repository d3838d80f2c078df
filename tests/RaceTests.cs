/*
 * Plays races end to end against GameController, LevelController and the result pages, all built
 * in code the way the game's prefabs and scenes wire them. StartRace loads the menu once, which
 * creates the kept play UI, then registers and loads a theme scene that holds the levels. The
 * fields gc, lc, player, opps and the finish triggers are then read from the singletons. Tests
 * move cars with Drive, fire triggers with Cross and advance time with Seconds. Cars start about
 * 6.1 seconds after a scene loads, once the camera countdown ends, so most tests wait that long
 * first. Later StartRace calls reuse the kept UI, which lets a test check that a race's pages and
 * flags are reset for the next one.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class RaceTests : GameTest
{
	// ---- the kept play UI, the menu that creates it and a theme scene, as the game's scenes hold them

	GameController gc;
	LevelController lc;
	/// <summary>
	/// finish is the player's trigger and finishOpp the rivals'; both sit on the last waypoint.
	/// </summary>
	GameObject player, finish, finishOpp;
	GameObject[] opps;
	/// <summary>
	/// The menu's level-complete source; its played record counts how often the finish music
	/// started.
	/// </summary>
	AudioSource completeMusic;

	/// <summary>Gives every empty GameObject and Text field its own child, as the prefab wires them.</summary>
	static T Fill<T>(T c) where T : Component
	{
		// Only public fields that are still null get filled, so anything set before Fill is kept;
		// callers null a field afterwards when the game must create it.
		foreach (var f in c.GetType().GetFields())
			if (f.GetValue(c) == null && f.FieldType == typeof(GameObject)) f.SetValue(c, Go(f.Name, c.gameObject));
			else if (f.GetValue(c) == null && f.FieldType == typeof(Text)) f.SetValue(c, Label(c.gameObject, f.Name));
			else if (f.GetValue(c) == null && f.FieldType == typeof(Image)) f.SetValue(c, Add<Image>(f.Name, c.gameObject));
		return c;
	}

	static GameObject PlayUI()
	{
		var ui = Go("GameController_UI_2");
		var g = ui.AddComponent<GameController>();
		ui.AddComponent<PlayAreaTotalUI>().gameController = g;
		var dash = Fill(Add<RCC_UIDashboardDisplay>("Dashboard", ui));
		dash.speedLimitSlider = Add<Slider>("SpeedLimit", ui);
		// The speed-limit meter starts full, and the speed-band test measures its drain from 1.
		dash.speedLimitSlider.value = 1;
		var fill = Go("Fill", ui);
		fill.AddComponent<Image>();
		dash.speedLimitSlider.fillRect = fill.AddComponent<RectTransform>();
		g.Rcc_Camera = Go("RccCamera", ui);
		g.Rcc_Camera.AddComponent<Camera>();
		g.Rcc_Camera.AddComponent<RCC_Camera>();

		// The false argument adds the result pages inactive, so an assert that a page became
		// active proves the game opened it.
		var results = Fill(Add<LevelCompletedScript>("RaceResultsPage", ui, false));
		results.YellowImage = new Sprite();
		// Six position rows, each an image with a label child for the position text.
		results.posImage = Enumerable.Range(0, 6).Select(i => Add<Image>("Pos" + i, results.gameObject)).ToArray();
		foreach (var row in results.posImage) Label(row.gameObject);
		results.playerResultsStrip = Enumerable.Range(0, 6).Select(i => Go("Strip" + i, results.gameObject, false)).ToArray();
		// Each of the six strips gets a Time label, and these labels become GameController's
		// PlayerTime, so finish times show on the strips.
		g.PlayerTime = results.playerResultsStrip.Select(s => Label(s, "Time")).ToArray();
		Fill(results.allResults_SpecialCar.AddComponent<SpecialCarResults>());
		g.RaceResultsPage = results.gameObject;
		g.CheckPointResultsPage = Fill(Add<CheckPointLevelComp>("CheckPointResultsPage", ui, false)).gameObject;
		g.TimerResultsPage = Fill(Add<LevelComplete_Timer>("TimerResultsPage", ui, false)).gameObject;
		g.SpecialEventFailPage = Add<SpecialEventLevelFail>("SpecialEventFailPage", ui, false).gameObject;
		g.RaceRewardsPage = Fill(Add<RaceRewardScript>("RaceRewardsPage", ui, false)).gameObject;
		var rank = Fill(Add<PlayerRankScript>("PlayerLevelPage", ui, false));
		rank.LevelIncreasePopup.SetActive(false);
		g.PlayerLevelPage = rank.gameObject;
		var cards = Fill(Add<SpecialCarCardUnlockPopup>("SpecialCarCardPopup", ui, false));
		// Eight card children under cardIcon; the special-event test checks that the first one
		// turns on.
		for (int k = 0; k < 8; k++) Go("Card" + k, cards.cardIcon);
		g.SpecialCarCardPopup = cards.gameObject;
		// playerCarRef is reset after filling because the game spawns the player car itself; a
		// filled placeholder would stand in for that car.
		Fill(g).playerCarRef = null;
		return ui;
	}

	static GameObject PlayerCar(string name)
	{
		var car = Go(name);
		car.tag = "Player";
		car.AddComponent<CarDetails>();
		car.AddComponent<WaypointProgressTracker>();
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>();
		return car;
	}

	/// <summary>A rival as the level holds it: its collider on a child, and its random looks.</summary>
	static GameObject Rival(string name, GameObject level, RCC_AIWaypointsContainer route)
	{
		var car = Go(name, level);
		// The rival root is tagged OpponentCar, while its collider sits on a Body child tagged
		// Opponent with getParent pointing back, so Cross hits the body.
		car.tag = "OpponentCar";
		car.AddComponent<CarDetails>().waypointsContainer = route;
		var body = Add<BoxCollider>("Body", car);
		body.tag = "Opponent";
		body.gameObject.AddComponent<getParent>().myParent = car;
		var ai = car.AddComponent<changeCarDesigns_AI>();
		// Each part holder has ten variants; the intro test expects exactly one shown per holder,
		// and the same one on all four wheels.
		foreach (var part in new[] { "FL", "FR", "RL", "RR", "SpoilersList" })
		{
			var holder = Go(part, car);
			for (int k = 0; k < 10; k++) Go("" + k, holder);
			Set(ai, part, holder);
		}
		ai.carWrapTextures = Enumerable.Range(0, 6).Select(k => new Material { name = "Wrap" + k }).ToArray();
		var paint = Add<MeshRenderer>("Paint", car);
		paint.materials = new[] { new Material() };
		car.AddComponent<GetCarBody>().carBody = paint;
		var colors = car.AddComponent<SetCarDefaultColor>();
		// The six default colour fields, set by name, each get a two-colour array.
		for (int k = 1; k <= 6; k++) Set(colors, "color_" + k, new[] { Color.red, Color.blue });
		return car;
	}

	static GameObject Level(GameObject levels, int number, int rivals, Action<LevelController> setup)
	{
		var level = Go("Level" + number, levels, false);
		var c = level.AddComponent<LevelController>();
		c.PlayerWaypointsContainer = Add<RCC_AIWaypointsContainer>("Route", level);
		// Waypoints sit at z = 0, 100, 200, 300 and 400; the finish triggers are on the last one,
		// and the rank test relies on this spacing.
		for (int z = 0; z <= 400; z += 100)
		{
			var wp = Go("wp" + z, c.PlayerWaypointsContainer.gameObject);
			wp.transform.position = new Vector3(0, 0, z);
			c.PlayerWaypointsContainer.waypoints.Add(wp.transform);
		}
		c.wayPointCircu = Add<WaypointCircuit>("Circuit", level);
		var map = Add<MiniMapController>("MiniMap", level);
		map.mainCarPointer = Go("MainPointer", map.gameObject);
		map.mainCarPointerPos = Go("MainPointerPos", map.gameObject);
		map.MiniMapCam = Add<Camera>("MiniMapCam", map.gameObject);
		// The "&AI" suffix is part of the name, yet the elimination message is expected to read
		// just "Rival1".
		map.OppCarList = Enumerable.Range(0, rivals).Select(i => Rival("Rival" + i + "&AI", level, c.PlayerWaypointsContainer)).ToArray();
		map.OppCarPointers = Enumerable.Range(0, rivals).Select(i => Go("Pointer" + i, map.gameObject)).ToArray();
		c.miniMapGroup = map.gameObject;
		// playerCarCreated is left null for the game to set when it places the player.
		Fill(c).playerCarCreated = null;
		Add<FinishedTrigger>("Finish", level).transform.position = new Vector3(0, 0, 400);
		Add<FinishedTrigger_Opponent>("FinishOpp", level).transform.position = new Vector3(0, 0, 400);
		// setup runs last, so it can change the level type and add triggers on a fully built
		// level.
		setup?.Invoke(c);
		return level;
	}

	/// <summary>The menu comes up once (creating the play UI), then the theme scene loads and its race starts.</summary>
	void StartRace(Action<LevelController> setup = null, int rivals = 2, int levels = 1, string scene = "GrandCanyonTheme_1")
	{
		// PlayAreaTotalUI.mee is set only after the menu has created the play UI, so the menu
		// loads on the first race only and later races reuse that UI.
		if (!PlayAreaTotalUI.mee)
		{
			Host.RegisterPrefab("GameControllerAndUI/GameController_UI_2", PlayUI);
			// Only player car prefabs 1 and 3 exist; the intro test expects selected car 2 to
			// spawn PlayerCar_3.
			foreach (var n in new[] { 1, 3 }) Host.RegisterPrefab("Car_Prefabs/PlayerCar_Prefabs/PlayerCar_" + n, () => PlayerCar("PlayerCar_" + n));
			Host.RegisterScene(AllSceneNames.MenuPage, () =>
			{
				foreach (var t in new[] { typeof(PluginManager), typeof(BridgeManager_Caltavo), typeof(GameDataHandler), typeof(LanguageHandler), typeof(AddGameController) })
					Go(t.Name).AddComponent(t);
				var sound = Add<SoundController>();
				completeMusic = sound.gameObject.AddComponent<AudioSource>();
				completeMusic.playOnAwake = false;
				completeMusic.clip = new AudioClip();
				Set(sound, "LevelCompleteSource", completeMusic);
			});
			Host.LoadSceneNow(AllSceneNames.MenuPage);
			// The menu creates the play UI but keeps it hidden until a theme scene starts.
			Assert.False(PlayAreaTotalUI.mee.gameObject.activeSelf);
		}
		// The theme scene is registered again on each call, so each race gets fresh levels built
		// with that call's setup.
		Host.RegisterScene(scene, () =>
		{
			Go("AddGameController").AddComponent<AddGameController>();
			var all = Go("AllLevels");
			for (int i = 1; i <= levels; i++) Level(all, i, rivals, setup);
		});
		Host.LoadSceneNow(scene);
		gc = GameController.mee;
		lc = LevelController.mee;
		player = gc.playerCarRef;
		// opps keeps the mini map's list order, which the ranking and elimination tests index by
		// position.
		opps = lc.miniMapGroup.GetComponent<MiniMapController>().OppCarList;
		finish = lc.transform.Find("Finish").gameObject;
		finishOpp = lc.transform.Find("FinishOpp").gameObject;
	}

	static void Drive(GameObject car, float z) => car.transform.position = new Vector3(0, 0, z);
	/// <summary>
	/// Passes the first collider on the car or its children, which for a rival is its Body
	/// collider.
	/// </summary>
	static void Cross(GameObject trigger, GameObject car) => trigger.SendMessage("OnTriggerEnter", car.GetComponentInChildren<Collider>());
	/// <summary>
	/// Reads the dashboard's game time, shown in seconds as text.
	/// </summary>
	static float Dash => float.Parse(RCC_UIDashboardDisplay.mee.Car_GameTime.text);
	/// <summary>
	/// Searches inactive children too, since the result pages start hidden.
	/// </summary>
	T Page<T>() where T : Component => gc.GetComponentInChildren<T>(true);

	// ---- a race from start to results

	[Fact]
	public void TheThemeSceneShowsThePlayUIPlacesTheCarsAndCountsDown()
	{
		RCC_PlayerPrefsX.SetBool(GamePrefs.ShowHelpLevel, false);
		// Selected car 2 should spawn PlayerCar_3, and with the help level off the race starts
		// without the tutorial.
		RCC_PlayerPrefsX.SetInt(GamePrefs.SelectedCar, 2);
		StartRace();

		Assert.True(PlayAreaTotalUI.mee.gameObject.activeSelf);
		Assert.Equal("PlayerCar_3(Clone)", player.name);
		Assert.Same(lc.PlayerWaypointsContainer, player.GetComponent<CarDetails>().waypointsContainer);
		// The racing cars list has the rivals first, in mini-map order, then the player.
		Assert.Equal(new[] { opps[0], opps[1], player }, gc.TotalRacingCars);
		Assert.Equal(3, gc.totalCarsInRace);
		Assert.True(RCC_UIDashboardDisplay.mee.NormalTimer.activeSelf);
		foreach (var rival in opps)
		{
			// Collects the active variants of each wheel holder; all four must be one and the same
			// single variant.
			var corners = new[] { "FL", "FR", "RL", "RR" }.Select(p => rival.transform.Find(p).Cast<Transform>().Where(w => w.gameObject.activeSelf).ToArray()).ToArray();
			Assert.All(corners, c => Assert.Equal(corners[0].Single().name, c.Single().name));
			Assert.Single(rival.transform.Find("SpoilersList").Cast<Transform>(), s => s.gameObject.activeSelf);
		}

		var cam = gc.Rcc_Camera.GetComponent<Camera>();
		// The camera stays off through the countdown: effect 1 at load, effect 2 after 1.6 s, Go
		// after 4.6 s, then at 6.1 s the cars activate and the camera turns on.
		Assert.False(cam.enabled);
		Assert.True(lc.showcamEff1.activeSelf);
		Seconds(1.6f);
		Assert.True(lc.showcamEff2.activeSelf && !lc.showcamEff1.activeSelf);
		Seconds(3);
		Assert.True(lc.showcamEff_Go.activeSelf);
		Assert.False(gc.ActivateAllCars);
		// The game clock shows 0 until the cars activate, and about 2 two seconds later.
		Assert.Equal(0, Dash);
		Seconds(1.5f);
		Assert.True(gc.ActivateAllCars && cam.enabled && !lc.showcamEff_Go.activeSelf);
		Seconds(2);
		Assert.InRange(Dash, 1.9f, 2.1f);
		Drive(player, 50);
		Frames(1);
		// After one frame the mini-map pointer sits on the player's position.
		Assert.Equal(player.transform.position, lc.miniMapGroup.GetComponent<MiniMapController>().mainCarPointer.transform.position);
	}

	[Fact]
	public void TheTimerLevelCountsDownInMinutesAndFailsWhenTimeIsUp()
	{
		StartRace(l => { l.TimerLevel = true; l.totalTime = 65; });
		int ads = Monetization.Shown.Count;
		Frames(1);
		Assert.True(RCC_UIDashboardDisplay.mee.CountDownTimer.activeSelf);
		// 65 seconds reads 01:05; after 62 s it reads 00:09 in red, so the count only began about
		// 6 s in, at the race start.
		Assert.Equal("01:05", gc.CountDownTimerTxt.text);
		Seconds(6 + 56);
		Assert.Equal("00:09", gc.CountDownTimerTxt.text);
		Assert.Equal(Color.red, gc.CountDownTimerTxt.color);
		Assert.False(gc.LevelFailedPage.activeSelf);
		Seconds(10);
		Assert.True(GameController.LevelFailedBool && gc.LevelFailedPage.activeSelf);
		// Failing shows exactly one more ad.
		Assert.Equal(ads + 1, Monetization.Shown.Count);
		// Crossing the finish after failing must record no time and show no results.
		Cross(finish, player);
		Assert.Empty(gc.allCarsTime);
		Assert.False(gc.RaceResultsPage.activeSelf);
	}

	[Fact]
	public void FinishTimesGoInFinishingOrderAndTheResultsShowThePlayersPlace()
	{
		StartRace();
		Seconds(6.1f + 10);
		// A rival that crosses twice is recorded once, giving three times for three cars.
		Cross(finishOpp, opps[1]);
		Cross(finishOpp, opps[1]);
		Seconds(2);
		Cross(finishOpp, opps[0]);
		Seconds(2);
		Cross(finish, player);

		Assert.Equal(3, gc.allCarsTime.Count);
		Assert.Equal(gc.allCarsTime.Select(t => "" + t), gc.PlayerTime.Take(3).Select(t => t.text));
		// First and last finishes are four seconds apart, the sum of the two two-second waits.
		Assert.InRange(gc.allCarsTime[2] - gc.allCarsTime[0], 3.9f, 4.1f);
		Assert.False(finish.activeSelf);
		var results = Page<LevelCompletedScript>();
		Assert.True(results.gameObject.activeSelf);
		Assert.Equal(3, GameController.PlayerCarRank);
		Assert.Equal("3", results.PositionTxt.text);
		// Third place shows "3" with "RD", the yellow image on row 3, and strips for the three
		// finishers only.
		Assert.Equal("RD", results.ndTxt.text);
		Assert.Same(results.YellowImage, results.posImage[2].sprite);
		Assert.Equal(new[] { true, true, true, false }, results.playerResultsStrip.Take(4).Select(s => s.activeSelf));
		Assert.True(results.allResults_Racing.activeSelf);
		Assert.Single(completeMusic.played);

		results.NextBtnClicked();
		Assert.True(gc.RaceRewardsPage.activeSelf && !results.gameObject.activeSelf);
	}

	[Fact]
	public void AWonCareerRacePaysRaisesTheRankKeepsTheStarsAndOpensTheNextLevel()
	{
		RCC_PlayerPrefsX.SetBool(GamePrefs.ShowHelpLevel, false);
		// Level 3 with three levels built; 100 cash plus 1000 for first place and a 250 race bonus
		// makes 1350.
		GameController.currentLevel = 3;
		RCC_PlayerPrefsX.SetInt(GamePrefs.GAME_CASH, 100);
		StartRace(levels: 3);
		Seconds(6.1f);
		Cross(finish, player);
		Page<LevelCompletedScript>().NextBtnClicked();

		var reward = Page<RaceRewardScript>();
		Assert.Equal(100 + 1000 + 250, GamePrefs.GameCash);
		// The reward texts are checked after a 1.5 s wait.
		Seconds(1.5f);
		Assert.Equal(new[] { "1000", "250", "1250" }, new[] { reward.positionRewardsTxt.text, reward.RaceBonusTxt.text, reward.TotalCredits.text });
		Assert.True(reward.star_1.activeSelf && reward.star_2.activeSelf && reward.star_3.activeSelf);

		reward.NextBtnClick();
		// Rank progress reads 25 after this win.
		Assert.Equal(25, RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent));
		Page<PlayerRankScript>().NextBtnClicked();
		Assert.True(gc.ClaimRewardsPage.activeSelf);

		gc.ClaimRewardsBtnClicked();
		// Level 3 is index 2 of season 1's stars and keeps 3 stars for first place; index 3 now
		// opens level 4.
		Assert.Equal(new[] { 0, 0, 3, 0 }, RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_1).Take(4));
		Assert.Equal(new[] { 1, 0, 0, 1, 0 }, RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevels_1).Take(5));
		Frames(1);
		Assert.Equal(AllSceneNames.LoadingPage, Scene);
		Assert.Equal(AllSceneNames.LevelSelectionPage, SceneLoader.NextScene);
	}

	[Fact]
	public void AWonSpecialEventEarnsASuperCarCard_ThePopupShowsItAndLeadsToTheMenu()
	{
		RCC_PlayerPrefsX.SetBool(GamePrefs.ShowHelpLevel, false);
		// A special-event race ends in a super-car card rather than in level progress.
		MenuPageHandler.SpecialEventPlaying = true;
		StartRace();
		Seconds(6.1f);
		Cross(finish, player);
		Page<LevelCompletedScript>().NextBtnClicked();
		Page<RaceRewardScript>().NextBtnClick();
		Page<PlayerRankScript>().NextBtnClicked();
		gc.ClaimRewardsBtnClicked();
		var popup = Page<SpecialCarCardUnlockPopup>();
		Assert.True(popup.gameObject.activeSelf && !gc.ClaimRewardsPage.activeSelf);
		// The first card slot is earned, and the car-selection animation is flagged.
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, RCC_PlayerPrefsX.GetIntArray(GamePrefs.SuperCarCardsData));
		Assert.True(carSelectionHandler.SuperCarCardUnlockedAnim);
		Seconds(1.05f);
		// The first card icon turns on about a second after the popup opens.
		Assert.True(popup.cardIcon.transform.GetChild(0).gameObject.activeSelf);
		popup.ClaimBtnClick();
		popup.NextBtnClick();
		Frames(1);
		Assert.Equal((AllSceneNames.LoadingPage, AllSceneNames.MenuPage), (Scene, SceneLoader.NextScene));
		// Leaving clears the special-event flag and hides the popup.
		Assert.False(MenuPageHandler.SpecialEventPlaying || popup.gameObject.activeSelf);
	}

	// ---- the rules

	[Fact]
	public void RanksFollowTheWaypointReachedThenTheDistanceToIt_AndSpeedIsInKmPerHour()
	{
		StartRace();
		Seconds(6.1f);
		Drive(opps[0], 290);  // beyond waypoint 2, 10 short of waypoint 3
		Drive(opps[1], 205);  // beyond waypoint 2, 95 short of waypoint 3
		Drive(player, 199);   // short of waypoint 2
		player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 25);
		Frames(1);
		// Both rivals have passed waypoint 2, so the one nearer waypoint 3 leads (10 beats 95);
		// the player, still short of 200, is third.
		Assert.Equal(new[] { 1, 2, 3 }, new[] { opps[0], opps[1], player }.Select(c => c.GetComponent<CarDetails>().MyRank_Number));
		Assert.Equal("2__" + player.name, player.GetComponent<CarDetails>().progress.ToString());
		Drive(player, 215);
		Frames(1);
		// At 215 the player is 85 short of waypoint 3, ahead of Rival1's 95, so second of three.
		Assert.Equal(2, GameController.PlayerCarRank);
		Assert.Equal("2/3", gc.PositionTxt.text);
		// 25 m/s times 3.6 is 90 km/h.
		Assert.InRange(GameController.PlayerCarSpeed, 89.99f, 90.01f);
	}

	[Fact]
	public void EliminationRemovesTheLastCarAtEachExpiry_ThePlayerAloneWins_ThePlayerLastFails()
	{
		StartRace(l => { l.EliminationLevel = true; l.EliminationTime = 5; });
		// Rival1 is last at 50, so it goes at the first expiry, 5 s after the start.
		Drive(opps[0], 250); Drive(player, 150); Drive(opps[1], 50);
		Seconds(6.1f + 5);
		Assert.False(opps[1].activeSelf);
		Assert.Equal(new[] { opps[0], player }, gc.TotalRacingCars);
		Assert.Equal("Rival1 Eliminated", gc.EleminatedTxt.text);
		Assert.True(gc.EleminatedBg.activeSelf);
		Drive(player, 350);
		// Once Rival1 is gone, Rival0 at 250 trails the player at 350 and is removed next, leaving
		// the player alone as the winner.
		Seconds(15.1f);
		Assert.False(opps[0].activeSelf);
		Assert.True(GameController.LevelCompletBool && gc.RaceResultsPage.activeSelf);
		Assert.Equal("1", Page<LevelCompletedScript>().PositionTxt.text);
		// The winner's row shows the dashboard time with " Sec"; the eliminated rival's row reads
		// ELIMINATED.
		Assert.Equal(" " + RCC_UIDashboardDisplay.mee.Car_GameTime.text + " Sec", gc.PlayerTime[0].text);
		Assert.Equal("ELIMINATED", gc.PlayerTime[1].text);

		// A second race on the kept UI must start with the results, the eliminated banner and the
		// time rows all cleared.
		StartRace(l => { l.EliminationLevel = true; l.EliminationTime = 5; });
		Assert.False(GameController.LevelCompletBool || gc.RaceResultsPage.activeSelf || gc.EleminatedBg.activeSelf);
		Assert.Equal("", gc.PlayerTime[0].text);
		Drive(opps[0], 250); Drive(opps[1], 150); Drive(player, 50);
		Seconds(6.1f + 5);
		// An eliminated player stays active; the race fails instead.
		Assert.True(player.activeSelf);
		Assert.Equal("You Are Eliminated", gc.EleminatedTxt.text);
		Assert.True(GameController.LevelFailedBool && gc.LevelFailedPage.activeSelf);
	}

	[Fact]
	public void CheckpointLevelFailsOnMissedCheckpointsOrTimeOut_AndCompletesWithAll()
	{
		Action<LevelController> checkpoints = l =>
		{
			l.CheckpointsCollectionLevel = true; l.totalCheckPoints = 2; l.Time_CheckPointLevel = 30;
			for (int i = 0; i < 2; i++) Add<checkPointCollectedTrigger>("Checkpoint" + i, l.gameObject);
		};
		StartRace(checkpoints);
		var page = Page<CheckPointLevelComp>();
		// The checkpoint total shows as "/2" before the start.
		Assert.Equal("/2", gc.TotalCheckpointsTxt.text);
		Seconds(6.1f);
		Cross(lc.transform.Find("Checkpoint0").gameObject, player);
		Assert.Equal("1", gc.CollectedCheckpointsTxt.text);
		Cross(finish, player);
		// Reaching the finish with one of two checkpoints fails the level, and the fail part of
		// the checkpoint page shows.
		Assert.True(page.gameObject.activeSelf && page.levelFail.activeSelf && !page.levelComp.activeSelf);
		int ads = Monetization.Shown.Count;
		// Next after a failure shows an ad and the upgrade popup.
		page.nextBtnClicked();
		Assert.True(gc.UpgradePopup.activeSelf);
		Assert.Equal(ads + 1, Monetization.Shown.Count);

		StartRace(checkpoints);
		Assert.False(page.gameObject.activeSelf || gc.UpgradePopup.activeSelf);
		// With no checkpoints after 30 s of racing, the time-up part shows, not the fail part.
		Seconds(6.1f + 30);
		Assert.True(GameController.TimeUp_CheckPointLevel && page.timeUp.activeSelf && !page.levelFail.activeSelf);

		StartRace(checkpoints);
		Seconds(6.1f);
		foreach (var i in new[] { 0, 1 }) Cross(lc.transform.Find("Checkpoint" + i).gameObject, player);
		Cross(finish, player);
		Assert.True(page.levelComp.activeSelf && !page.timeUp.activeSelf);
		int cash = GamePrefs.GameCash;
		page.nextBtnClicked();
		Assert.True(gc.RaceRewardsPage.activeSelf);
		// Collecting all checkpoints completes the level; Next pays 500 plus 250 and opens the
		// rewards page.
		Assert.Equal(cash + 500 + 250, GamePrefs.GameCash);
	}

	[Fact]
	public void TimeCollectionPickupsAddTwelveSeconds_SpeedBandDrainsOutsideTheBand_BothFailAtZero()
	{
		MenuPageHandler.SpecialEventPlaying = true;
		// Ten seconds at the start; after 8 s the pickup adds 12, leaving 14, so the level
		// survives 12 s more and fails within the next 2.5.
		StartRace(l => { l.TimeCollectionLevel = true; l.TimeColl_RemainingTime = 10; Add<addExtraTimeTrigger>("Pickup", l.gameObject).levelControl = l; });
		Seconds(6.1f + 8);
		Cross(lc.transform.Find("Pickup").gameObject, player);
		Assert.True(gc.TimeAdded.activeSelf);
		Seconds(12);
		Assert.False(GameController.LevelFailedBool);
		Seconds(2.5f);
		// In a special event the failure goes to the special-event page, whose Next leads to the
		// menu.
		Assert.True(GameController.LevelFailedBool && gc.SpecialEventFailPage.activeSelf && !gc.LevelFailedPage.activeSelf);
		gc.SpecialEventFailPage.GetComponent<SpecialEventLevelFail>().NextBtnClicked();
		Frames(1);
		Assert.Equal(AllSceneNames.MenuPage, SceneLoader.NextScene);

		MenuPageHandler.SpecialEventPlaying = false;
		StartRace(l => { l.mantainLimitSpeedLevel = true; });
		// 90 km/h clears the 80 minimum, so the meter stays full; once the minimum rises to 100,
		// between 14 and 15.5 s into the race, the meter drains.
		player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 25);
		Assert.Equal("Minimum Speed : 80", RCC_UIDashboardDisplay.mee.carMinSpeed.text);
		Seconds(6.1f + 14);
		Assert.Equal(1, RCC_UIDashboardDisplay.mee.speedLimitSlider.value);
		Seconds(1.5f);
		Assert.Equal("Minimum Speed : 100", RCC_UIDashboardDisplay.mee.carMinSpeed.text);
		Seconds(5);
		float meter = RCC_UIDashboardDisplay.mee.speedLimitSlider.value;
		Assert.InRange(meter, 0.5f, 0.99f);
		Host.Run(4, 1f / 120);
		// The further run drains the meter by about 0.2, and 20 s more empty it and fail the
		// level.
		Assert.InRange(meter - RCC_UIDashboardDisplay.mee.speedLimitSlider.value, 0.19f, 0.21f);
		Seconds(20);
		Assert.True(GameController.LevelFailedBool && gc.LevelFailedPage.activeSelf);
	}

	[Fact]
	public void TheTimerLevelsPageShowsTimeGivenAndLeft_AndTheRewardRankComesFromTimeLeft()
	{
		RCC_PlayerPrefsX.SetInt(GamePrefs.GAME_CASH, 0);
		// 90 s given and the finish reached 72 s in gives 01:30 target and 00:18 left; that time
		// left sets reward rank 2, paying 500 plus 150.
		StartRace(l => { l.TimerLevel = true; l.totalTime = 90; });
		Seconds(6.1f + 72);
		Cross(finish, player);
		var timer = Page<LevelComplete_Timer>();
		Assert.Equal(new[] { "01:30", "00:18" }, new[] { timer.TargetTime.text, timer.YourTime.text });
		timer.NextBtnClicked();
		Assert.Equal(2, GameController.playerFinalRank_Common);
		Assert.Equal(500 + 150, GamePrefs.GameCash);
	}

	[Fact]
	public void ALostRaceOffersTheUpgradePopup_WhichLeadsToTheGarageOrBackToLevelSelection()
	{
		StartRace(rivals: 4);
		Seconds(6.1f);
		// All four rivals finish first, so the player is fifth, shown with "TH".
		foreach (var rival in opps) Cross(finishOpp, rival);
		Cross(finish, player);
		Frames(1);
		Assert.Equal("TH", Page<LevelCompletedScript>().ndTxt.text);
		Page<LevelCompletedScript>().NextBtnClicked();
		// A lost race goes to the upgrade popup instead of the rewards page.
		Assert.True(gc.UpgradePopup.activeSelf && !gc.RaceRewardsPage.activeSelf);
		gc.UpgradeBtnClicked();
		Frames(1);
		Assert.Equal(AllSceneNames.UpgradePage, SceneLoader.NextScene);
		// Exiting from the popup replaces the upgrade target with level selection.
		gc.ExitRaceBtnClicked();
		Assert.Equal(AllSceneNames.LevelSelectionPage, SceneLoader.NextScene);

		// Left through the menu, which hides the kept play UI, for another level's race.
		Frames(1);
		Assert.False(Page<LevelCompletedScript>().gameObject.activeSelf || gc.UpgradePopup.activeSelf);
		// Loading the menu again keeps the play UI hidden; with currentLevel 2 the next race opens
		// the second level.
		Host.LoadSceneNow(AllSceneNames.MenuPage);
		GameController.currentLevel = 2;
		StartRace(levels: 2);
		Assert.True(gc.AllLevels[1].activeSelf);
	}

	[Fact]
	public void StarsAreKeptOnlyWhenHigher_TheTutorialEnds_TheLastLevelOfASeasonOpensNothing()
	{
		var g = Add<GameController>();
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.SeasonLevelStars_2, new[] { 0, 2, 0, 0, 0, 0, 0, 0, 0, 0 });
		// Level 12 is index 1 of season 2; the first claim ends the tutorial flag and does not yet
		// open index 2.
		GameController.currentLevel = 12;
		GameController.playerFinalRank_Common = 3;
		g.ClaimRewardsBtnClicked();
		Assert.False(RCC_PlayerPrefsX.GetBool(GamePrefs.ShowHelpLevel));
		Assert.Equal(0, RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevels_2)[2]);

		g.ClaimRewardsBtnClicked();
		// The second claim opens index 2; rank 3 keeps the saved 2 stars, and rank 1 then raises
		// them to 3.
		Assert.Equal(2, RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_2)[1]);
		Assert.Equal(new[] { 1, 0, 1, 0 }, RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevels_2).Take(4));
		GameController.playerFinalRank_Common = 1;
		g.ClaimRewardsBtnClicked();
		Assert.Equal(3, RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_2)[1]);
		// Level 20 is the last of season 2 (index 9); claiming it adds no eleventh slot.
		GameController.currentLevel = 20;
		g.ClaimRewardsBtnClicked();
		Assert.Equal(3, RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_2)[9]);
		Assert.Equal(10, RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevels_2).Length);
	}

	[Fact]
	public void AMultiplayerRaceTakesTheStakeOfItsStage_PaysItsWinAndBonus_AndRecordsTheWin()
	{
		RCC_PlayerPrefsX.SetInt(GamePrefs.GAME_CASH, 10000);
		GameController.IsMultiplayerLevel = true;
		// Stage 3's stake of 2500 comes out of 10000, and status 0 makes this multiplayer level 1.
		GameController.currentStage_MP = 3;
		GameController.currentLevel = 2;
		var search = Add<SearchingScroll>(active: false);
		search.opponentNamrTxt = Label();
		// The searching screen picks the opponent's name and records its index in
		// OpponentFinalNames.
		Call(search, "tweenComplete2");
		Assert.Contains(search.opponentNamrTxt.text, MenuPageHandler.PvP_OpponentNames);
		Assert.Equal(search.opponentNamrTxt.text, MenuPageHandler.PvP_OpponentNames[GameController.OpponentFinalNames.Single()]);
		Add<UpdateBetTxt>(active: false).conformBetBtn();
		Assert.Equal(10000 - 2500, GamePrefs.GameCash);
		Assert.Equal(1, GameController.currentLevel_MP);

		string theme = SceneLoader.NextScene;
		// The bet chose the theme scene; only level 1 and one rival are active, for two cars in
		// all.
		StartRace(levels: 2, scene: theme);
		Assert.True(gc.AllLevels[0].activeSelf && !gc.AllLevels[1].activeSelf);
		Assert.True(opps[0].activeSelf && !opps[1].activeSelf);
		Assert.Equal(2, gc.totalCarsInRace);
		Seconds(6.1f);
		Cross(finish, player);
		var results = Page<LevelCompletedScript>();
		Assert.True(results.allResults_SpecialCar.activeSelf && results.playerResultsStrip[1].activeSelf && !results.playerResultsStrip[2].activeSelf);
		Frames(1);
		Assert.Equal("LEVEL COMPLETED", Page<SpecialCarResults>().levelCompFailTxt.text);
		results.NextBtnClicked();
		// A win pays 5000 plus a 500 bonus on the 7500 left.
		Assert.Equal(7500 + 5000 + 500, GamePrefs.GameCash);
		gc.ClaimRewardsBtnClicked();
		// Claiming records the win: status 1 and one total win.
		Assert.Equal(1, RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus));
		Assert.Equal(1, RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerTotalWins));
		Assert.Equal(AllSceneNames.LevelSelectionPage, SceneLoader.NextScene);

		Frames(1);
		StartRace(levels: 2, scene: theme);
		Seconds(6.1f);
		// In the rematch the rival finishes first, so the special results read LEVEL FAILED.
		Cross(finishOpp, opps[0]);
		Cross(finish, player);
		Assert.Equal("LEVEL FAILED", Page<SpecialCarResults>().levelCompFailTxt.text);
	}
}
