/*
 * Drives the garage through its public button methods and checks saved prefs, cash, visible
 * objects and scene changes. Each test starts from the state the constructor sets, then usually
 * sets cash or prefs, calls OpenGarage and acts. Small readers pick state off the built layout: On
 * lists the indexes of active objects, Status and Price read text children, and Paint returns the
 * body's paint material. Show presses the arrows instead of setting the index, so cars load step
 * by step.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The garage, from the scene AddAllCarSel opens, with car 0 owned and the tutorial done.</summary>
public partial class GarageTests : GameTest
{
	/// <summary>
	/// Runs before every test. It turns the help level off so the garage opens outside the
	/// tutorial, marks car 0 owned, and builds the services OpenGarage expects.
	/// </summary>
	public GarageTests()
	{
		RCC_PlayerPrefsX.SetBool(GamePrefs.ShowHelpLevel, false);
		Own(0);
		Services();
	}

	static int[] Saved(string key) => RCC_PlayerPrefsX.GetIntArray(key);
	/// <summary>
	/// Rewrites the saved unlock array with the listed indexes set to 1, keeping flags that were
	/// already set.
	/// </summary>
	static void Own(params int[] cars)
	{
		var a = Saved(GamePrefs.totalCarsUnlocked);
		foreach (var c in cars) a[c] = 1;
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, a);
	}
	/// <summary>Steps with the arrows to the car, waiting out each step's loading overlay.</summary>
	static void Show(carSelectionHandler g, int car)
	{
		// Exits at once when the car is already shown. Otherwise it presses the arrow toward the
		// target and waits 0.25 s before reading displayedCar again.
		while (g.displayedCar != car)
		{
			if (g.displayedCar < car) g.nextCar(); else g.prevCar();
			Seconds(0.25f);
		}
	}
	static Material Paint(carSelectionHandler g, int car = -1) =>
		g.playerCarsArray[car < 0 ? g.displayedCar : car].GetComponent<GetCarBody>().carBody.sharedMaterials[1];
	/// <summary>
	/// Uses activeSelf, so a child counts as shown even under an inactive parent. For example, the
	/// result is [3] when only FL3 is active.
	/// </summary>
	static int[] On(GameObject parent) => Enumerable.Range(0, parent.transform.childCount).Where(i => parent.transform.GetChild(i).gameObject.activeSelf).ToArray();
	static int[] On(GameObject[] objects) => Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf).ToArray();
	static string Status(GameObject tile) => tile.transform.GetChild(1).GetComponent<Text>().text;
	static bool Marked(GameObject tile) => tile.transform.GetChild(3).gameObject.activeSelf;
	/// <summary>
	/// The default child 1 is the price label after a buy button's icon; purchase buttons pass 0.
	/// </summary>
	static string Price(GameObject button, int child = 1) => button.transform.GetChild(child).GetComponent<Text>().text;

	// ---------------------------------------------------------------- browse, buy and apply

	[Fact]
	public void Cars_BrowseBuySelectAndPlay()
	{
		// Cash is exactly the price of car 2, 10000, so buying it leaves 0.
		GamePrefs.GameCash = CarPrice(2);
		var g = OpenGarage();
		Assert.Equal("Zanvo GT 1", g.CarNameText.text);
		Assert.True(g.playBtn.activeSelf && g.playBtn.GetComponent<Button>().interactable);
		Assert.False(g.prevBtn.interactable);
		// Cars are expected to load only when first shown, so slot 2 is still empty.
		Assert.Null(g.playerCarsArray[2]);

		Show(g, 2);
		// Index 2 maps to prefab SelectCar_3, because prefab names are 1-based.
		Assert.Equal("SelectCar_3(Clone)", g.playerCarsArray[2].name);
		Assert.True(g.playerCarsArray[2].activeSelf);
		Assert.False(g.playerCarsArray[0].activeSelf);
		Assert.Equal("Chysler ZT", g.CarNameText.text);
		Assert.Equal("200", g.car_SpeedTxt.text);
		// Expects the slider to show speed over 415, compared to four decimals.
		Assert.Equal(200 / 415f, g.Slider_Speed.value, 4);
		Assert.Equal("SELECT", g.carSelectedTxt.text);
		Assert.True(g.buyBtn.activeSelf);
		Assert.False(g.playBtn.activeSelf);
		Assert.Equal("10000", g.carPurchasePrice.text);

		g.CarBuyBtnClicked();
		// The checks follow a 1.1 s wait after the buy click.
		Seconds(1.1f);
		Assert.Equal(1, Saved(GamePrefs.totalCarsUnlocked)[2]);
		Assert.Equal(0, GamePrefs.GameCash);
		Assert.Equal("0", g.GameCashText.text);
		Assert.True(g.playBtn.activeSelf && g.playBtn.GetComponent<Button>().interactable);
		Assert.False(g.buyBtn.activeSelf || g.youAreReadyNow.activeSelf);

		g.SelectCarBtnClicked();
		Assert.Equal(2, RCC_PlayerPrefsX.GetInt(GamePrefs.SelectedCar));
		Assert.Equal("SELECTED", g.carSelectedTxt.text);

		// Playing is expected to hide the garage and go through the loading page, with level
		// selection as the next scene.
		g.playBtnClicked();
		Frames(1);
		Assert.False(g.gameObject.activeInHierarchy);
		Assert.Equal(AllSceneNames.LoadingPage, Scene);
		Assert.Equal(AllSceneNames.LevelSelectionPage, SceneLoader.NextScene);
	}

	[Fact]
	public void Wheels_PreviewBuyApplyPerCar()
	{
		// Car 1 is owned so the arrows can show it later, and its wheels can be checked apart from
		// car 0's.
		Own(1);
		GamePrefs.GameCash = 1000;
		var g = OpenGarage();
		var car = g.playerCarsArray[0].GetComponent<changeCarDesigns>();
		g.RimsBtnClick();
		Assert.Equal(new[] { 1 }, On(g.carDesignScrollViews));
		// Both totals are out of 10 even though Items builds 11 tiles.
		Assert.Equal("0/10 OWNED", g.totalWheelsOwnedTxt.text);
		Assert.Equal("0/10 OWNED", g.totalSpoilersOwnedTxt.text);
		Assert.Equal("LOCKED", Status(g.playerCarwheelsUI[3]));

		// Selecting wheel 3 previews it on the wheel groups of car 0 before any purchase; the buy
		// label shows WheelPrice(3) = 300.
		g.selectedWheel(3);
		Assert.Equal(new[] { 3 }, On(car.FL));
		Assert.Equal(new[] { 3 }, On(car.RR));
		Assert.True(g.CarWheelBuyBtn.activeSelf);
		Assert.Equal("300", Price(g.CarWheelBuyBtn));

		g.buyWheelClick();
		// 1000 - 300 = 700.
		Assert.Equal(700, GamePrefs.GameCash);
		Assert.Equal("OWNED", Status(g.playerCarwheelsUI[3]));
		Assert.Equal("1/10 OWNED", g.totalWheelsOwnedTxt.text);
		Assert.True(g.CarWheelApplyBtn.activeSelf);

		g.ApplyWheelClick();
		// Applying saves the wheel for car 0 under selectedCarWheel_0 and leaves only tile 3's
		// marker active.
		Assert.Equal(3, PlayerPrefs.GetInt("selectedCarWheel_0"));
		Assert.Equal(new[] { 3 }, On(g.playerCarwheelsUI.Select(t => t.transform.GetChild(3).gameObject).ToArray()));
		g.backBtnClick_2();
		Assert.Equal(new[] { 3 }, On(car.FL));

		// Car 1 has no saved wheel, so its rims page marks tile 0 and its front-left group shows
		// wheel 0: the applied wheel stays on car 0 only.
		Show(g, 1);
		g.RimsBtnClick();
		Assert.True(Marked(g.playerCarwheelsUI[0]));
		Assert.Equal(new[] { 0 }, On(g.playerCarsArray[1].GetComponent<changeCarDesigns>().FL));
	}

	[Fact]
	public void Wraps_PreviewBuyApplyShownOnBody()
	{
		GamePrefs.GameCash = 1000;
		var g = OpenGarage();
		g.WrapsBtnClick();
		// Car 0's wrap panel is playerCarWraps_UI[0], whose carNumber is 1.
		var w = g.playerCarWraps_UI[0].GetComponent<CarWrapStatus>();
		Assert.Equal(new[] { 0 }, On(g.playerCarWraps_UI));
		// The total is out of 6 even though Wraps builds 7 tiles.
		Assert.Equal("0/6 OWNED", g.totalWrapsOwned.text);

		// The preview swaps the paint slot to the wrap2 material; the buy label is WrapPrice(2) =
		// 400.
		w.selectedWrap(2);
		Assert.StartsWith("wrap2", Paint(g).name);
		Assert.True(w.CarWrapsBuyBtn.activeSelf);
		Assert.Equal("400", Price(w.CarWrapsBuyBtn));

		w.buyWrapClick();
		// 1000 - 400 = 600. The flag goes into the per-car array totalWrapsUnlocked0 at index 2,
		// and the overall counter becomes 1.
		Assert.Equal(600, GamePrefs.GameCash);
		Assert.Equal(1, Saved("totalWrapsUnlocked0")[2]);
		Assert.Equal(1, PlayerPrefs.GetInt(GamePrefs.OverAllWrapsUnlocked));
		Assert.Equal("OWNED", Status(w.playerCarWrapssUI[2]).Trim());
		Assert.Equal("1/6 OWNED", g.totalWrapsOwned.text);
		Assert.True(w.CarWrapsApplyBtn.activeSelf);

		w.ApplyWrapClick();
		// Applying saves index 2 under CarWrapTexture1 and is expected to turn emission off.
		// Choosing wrap 0 afterwards should bring back preset 1's colour with emission on.
		Assert.Equal(2, PlayerPrefs.GetInt("CarWrapTexture1"));
		Assert.StartsWith("wrap2", Paint(g).name);
		Assert.False(Paint(g).IsKeywordEnabled("_EMISSION"));
		Assert.True(Marked(w.playerCarWrapssUI[2]));

		w.selectedWrap(0);
		Assert.StartsWith("wrap0", Paint(g).name);
		Assert.Equal(Albedo(1), Paint(g).color);
		Assert.True(Paint(g).IsKeywordEnabled("_EMISSION"));
	}

	[Fact]
	public void Paint_PresetSavedAndKeptOverARestart()
	{
		// A saved wrap on car number 1, which saving a colour is expected to reset to 0.
		PlayerPrefs.SetInt("CarWrapTexture1", 2);
		var g = OpenGarage();
		g.ColoringBtnClick();
		Assert.True(g.carsColorsArray[0].activeSelf);
		// Child 2 of car 0's panel is the button with colorValue 3. The body should take preset 3
		// in albedo and emission over wrap texture 0.
		g.carsColorsArray[0].transform.GetChild(2).GetComponent<ChangeColorOfCar>().changeColor();
		Assert.Equal(Albedo(3), Paint(g).color);
		Assert.Equal(Emission(3), Paint(g).GetColor("_EmissionColor"));
		Assert.True(Paint(g).IsKeywordEnabled("_EMISSION"));
		Assert.Equal("wrapTex0", Paint(g).mainTexture.name);
		// Only the apply button at index 2, for preset 3, is expected to show until the colour is
		// saved.
		Assert.Equal(new[] { 2 }, On(g.ColorApplyBtns));

		g.SaveCarColor();
		Assert.Empty(On(g.ColorApplyBtns));
		Assert.Equal(0, PlayerPrefs.GetInt("CarWrapTexture1"));
		Assert.Equal(Emission(3), RCC_PlayerPrefsX.GetColor("EmissionColor1"));

		// Restart is followed by rebuilding the services and the garage, so the new car must load
		// the saved colours.
		Restart();
		Services();
		g = OpenGarage();
		Assert.Equal(Albedo(3), RCC_PlayerPrefsX.GetColor("AlbedoColor1"));
		Assert.StartsWith("wrap0", Paint(g).name);
		Assert.Equal(Albedo(3), Paint(g).color);
		Assert.Equal(Emission(3), Paint(g).GetColor("_EmissionColor"));
	}

	[Fact]
	public void Upgrades_SpeedThroughThreeTiers()
	{
		// 300 + 600 + 900 = 1800 pays for exactly the three speed tiers and ends at 0.
		GamePrefs.GameCash = SpeedPrices.Sum();
		var g = OpenGarage();
		g.upgradeBtnClick();
		var up = g.CarStrengthUpgrade.GetComponent<IncreaseCarStrength>();
		Assert.True(up.isActiveAndEnabled);
		Assert.False(g.CarSelPage.activeSelf);
		// Car 0 starts at speed 200 against a cap of 215; three tiers of 5 reach the cap.
		Assert.Equal("200 / 215", up.car_SpeedTxt.text);
		Assert.Equal("0 / 3", up.SpeedStatusTxt.text);

		foreach (var price in SpeedPrices)
		{
			// Each tier's label must show that tier's own price before it is bought.
			Assert.Equal(price.ToString(), up.BuySpeedText.text);
			Assert.True(up.BuySpeedBtn.interactable);
			up.Buy_Speed();
		}
		// After the third tier the button reads FULL and is disabled. Speed 215 is saved for car 0
		// and appears on the main page after going back.
		Assert.Equal("FULL", up.BuySpeedText.text.Trim());
		Assert.False(up.BuySpeedBtn.interactable);
		Assert.Equal("3 / 3", up.SpeedStatusTxt.text);
		Assert.Equal("215 / 215", up.car_SpeedTxt.text);
		Assert.Equal(215 / 415f, up.Slider_Speed.value, 4);
		Assert.Equal(215, Saved(GamePrefs.AllCarSpeeds)[0]);
		Assert.Equal(3, Saved(GamePrefs.carsUpgradeLevel_Speed)[0]);
		Assert.Equal(0, GamePrefs.GameCash);

		g.backBtnClick_3();
		Assert.False(g.CarStrengthUpgrade.activeSelf);
		Assert.True(g.CarSelPage.activeSelf);
		Assert.Equal("215", g.car_SpeedTxt.text);
	}

	[Fact]
	public void SuperCars_CardsThenPlayTheSpecialEvent()
	{
		MenuPageHandler.SpecialEventPlaying = true;
		// Super car 1 holds all 8 cards and super car 2 holds 3; the event level is 2.
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.SuperCarCardsData, new[] { 8, 3, 0, 0, 0 });
		RCC_PlayerPrefsX.SetInt(GamePrefs.SuperCarLevel, 2);
		var g = OpenGarage();
		// ShowSuperCars takes a 1-based number: 2 shows SuperCarsArray[1] and card list 1.
		g.ShowSuperCars(2);
		Assert.Equal("SuperCar_2", g.CarNameText.text);
		Assert.Equal("3/8", g.CardsUnlockedTxt.text);
		// With 3 of 8 cards, child 1 is expected on cards 3 to 7.
		Assert.Equal(new[] { 3, 4, 5, 6, 7 }, Enumerable.Range(0, 8).Where(i => g.SuperCarsCardsList[1].transform.GetChild(i).GetChild(1).gameObject.activeSelf));
		Assert.Equal(new[] { 1 }, On(g.SuperCarsArray));
		// Below 8 cards the play button stays hidden and the requirement object shows.
		Assert.False(g.NormalCars.activeSelf || g.PlayBtn_SpecialCars.activeSelf);
		Assert.True(g.Req_SpecialCars.activeSelf);

		g.backBtnClick_SuperCars();
		Assert.True(g.NormalCars.activeSelf && g.playBtn.activeSelf);
		Assert.False(g.SuperCars.activeSelf);

		// Super car 1 has all 8 cards, so play is offered. Playing stores the choice and hides the
		// garage but keeps the confirmation visible, then picks a level from 1 to 5.
		g.ShowSuperCars(1);
		Assert.Equal("8/8", g.CardsUnlockedTxt.text);
		Assert.True(g.PlayBtn_SpecialCars.activeSelf);
		g.PlayBtn_SuperCar();
		Assert.True(RCC_PlayerPrefsX.GetBool(GamePrefs.SuperCarSelected));
		Assert.Equal(1, RCC_PlayerPrefsX.GetInt(GamePrefs.SuperCarNumber));
		Assert.False(g.gameObject.activeInHierarchy);
		Assert.True(g.conformationPannel.activeInHierarchy);
		Assert.InRange(GameController.currentLevel, 1, 5);
		// Closing the confirmation restores the garage. A second play followed by openGamePlay
		// then loads the theme scene for the chosen level.
		g.ShowMainScreenHideSpecialEvent();
		Assert.True(g.gameObject.activeInHierarchy && !g.conformationPannel.activeInHierarchy);
		g.PlayBtn_SuperCar();

		g.openGamePlay();
		Frames(1);
		// The expected scene is themes[chooseTheme[level - 1]]; the empty entry sits at index 0.
		var themes = new[] { "", AllSceneNames.GamePage_Day_1, AllSceneNames.GamePage_Day_2, AllSceneNames.GamePage_Night_1, AllSceneNames.GamePage_Day_ICE };
		Assert.Equal(AllSceneNames.LoadingPage, Scene);
		Assert.Equal(themes[MenuPageHandler.chooseTheme[GameController.currentLevel - 1]], SceneLoader.NextScene);
	}

	// ---------------------------------------------------------------- cars: kinds, indexes, timer, achievements

	[Theory]
	[InlineData(0, false, "playBtn")]
	[InlineData(1, false, "TimerObject")]
	[InlineData(3, false, "buyBtn_Subscription")]
	[InlineData(3, true, "playBtn")]
	[InlineData(4, false, "buyBtn")]
	public void Cars_ButtonsByKindOfCar(int car, bool owned, string shown)
	{
		// Exactly one of the four buttons is expected for each kind of car. Owned car 0 plays, car
		// 1 shows a timer, car 3 needs a subscription unless owned, and car 4 is bought with cash.
		// The upgrade bar shows only with play, and the price label always holds CarPrice.
		if (owned) Own(car);
		var g = OpenGarage();
		Show(g, car);
		var buttons = new[] { "playBtn", "buyBtn", "buyBtn_Subscription", "TimerObject" };
		Assert.Equal(new[] { shown }, buttons.Where(b => Get<GameObject>(g, b).activeSelf));
		Assert.Equal(shown == "playBtn", g.carUpgradeBar.activeSelf);
		Assert.Equal(CarPrice(car).ToString(), g.carPurchasePrice.text);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(18, 1)]
	[InlineData(19, -1)]
	[InlineData(1, -1)]
	public void Cars_ArrowsStopAtTheEndsAndCarsLoadWhenFirstShown(int selected, int step)
	{
		// Owning and selecting the car makes the garage open on it, with no other car loaded yet.
		Own(selected);
		RCC_PlayerPrefsX.SetInt(GamePrefs.SelectedCar, selected);
		var g = OpenGarage();
		Assert.Equal(new[] { g.playerCarsArray[selected] }, g.playerCarsArray.Where(c => c != null));
		Assert.Equal("SelectCar_" + (selected + 1) + "(Clone)", g.playerCarsArray[selected].name);
		Assert.Equal(selected > 0, g.prevBtn.interactable);
		Assert.Equal(selected < Cars - 1, g.nextBtn.interactable);

		// Cars 0 and 18 step forward and cars 19 and 1 step back. This covers both ends, where the
		// arrow facing off the end must be disabled.
		int shown = selected + step;
		Show(g, shown);
		Assert.Equal("SelectCar_" + (shown + 1) + "(Clone)", g.playerCarsArray[shown].name);
		Assert.Equal(new[] { g.playerCarsArray[shown] }, g.playerCarsArray.Where(c => c != null && c.activeSelf));
		Assert.Equal(MenuPageHandler.CarNamesArray[shown], g.CarNameText.text);
		Assert.Equal(shown > 0, g.prevBtn.interactable);
		Assert.Equal(shown < Cars - 1, g.nextBtn.interactable);
	}

	[Theory]
	[InlineData(0, "^23:59:5\\d$", false)]
	[InlineData(3, "^00:00:0[0-2]$", true)]
	[InlineData(90030, "^25:00:[23]\\d$", false)]
	public void Cars_TimedCarCountsDownThenUnlocks(int unlockInSeconds, string timer, bool unlocks)
	{
		// With 0 the saved unlock time is kept, and the timer is expected just under 24:00:00.
		// With 3 the car unlocks within the 3 s wait. 90030 s is 25 h and 30 s, so the timer shows
		// 25:00:2x or 25:00:3x.
		if (unlockInSeconds > 0) GameDataHandler.Instance.GameData.SecoundVehicleTimerUnlock = DateTime.Now.AddSeconds(unlockInSeconds).ToString();
		var g = OpenGarage();
		Show(g, 1);
		Assert.Matches(timer, g.TimerText.text);
		// After 3 s only the 3 s case should have unlocked car 1 and swapped the timer for play.
		Seconds(3);
		Assert.Equal(unlocks ? 1 : 0, Saved(GamePrefs.totalCarsUnlocked)[1]);
		Assert.Equal(unlocks, g.playBtn.activeSelf);
		Assert.Equal(!unlocks, g.TimerObject.activeSelf);
	}

	[Fact]
	public void Cars_CountAchievementsReportedOnceEach()
	{
		// Owns cars 0 to 11, twelve in all.
		Own(Enumerable.Range(0, 12).ToArray());
		Social.Achievements.Clear();
		var g = OpenGarage();
		// Opening is expected to report only the 5-car achievement; the 10-car one should come
		// after the first arrow step, at 100.
		Assert.Equal(new[] { "ACHIEVEMENT_ID_UNLOCK_ANY_5_CARS" }, Social.Achievements.Keys);
		Show(g, 1);
		Assert.Equal(100d, Social.Achievements["ACHIEVEMENT_ID_UNLOCK_ANY_10_CARS"]);
		// After clearing, stepping back must report nothing again, and with 12 cars the 15-car key
		// is never written.
		Social.Achievements.Clear();
		Show(g, 0);
		Assert.Empty(Social.Achievements);
		Assert.False(PlayerPrefs.HasKey("UnlockAny15"));
	}

	[Theory]
	[InlineData("backBtnClick_1", false, false, "LevelSelection")]
	[InlineData("backBtnClick_1", true, false, "MenuPage")]
	[InlineData("backBtnClick_1", false, true, "MenuPage")]
	[InlineData("playBtnClicked", true, false, "LevelSelection")]
	public void Cars_LeavingGoesWhereTheModeSays(string button, bool multiplayer, bool upgrade, string next)
	{
		// Back leads to level selection normally, and to the menu in multiplayer or with the
		// upgrade flag set. Play leads to level selection even in multiplayer. With the upgrade
		// flag the play button is hidden.
		GameController.IsMultiplayerLevel = multiplayer;
		MenuPageHandler.upgradeBtnClick = upgrade;
		var g = OpenGarage();
		Assert.Equal(!upgrade, g.playBtn.activeSelf);
		Call(g, button);
		Frames(1);
		Assert.False(g.gameObject.activeInHierarchy);
		Assert.Equal(AllSceneNames.LoadingPage, Scene);
		Assert.Equal(next, SceneLoader.NextScene);
	}

	[Fact]
	public void Cars_GarageKeptAcrossScenesAndShownAgain()
	{
		// After play leaves, reloading UpgradePage should reuse and reshow the same garage, with
		// only one such handler present.
		var g = OpenGarage();
		g.playBtnClicked();
		Frames(1);
		Host.LoadSceneNow(AllSceneNames.UpgradePage);
		Frames(1);
		Assert.Same(g, carSelectionHandler.mee);
		Assert.True(g.gameObject.activeInHierarchy);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<carSelectionHandler>());
	}

	[Fact]
	public void Cars_ViewCarHidesThePagesAndBringsTheCameraIn()
	{
		var g = OpenGarage();
		// Viewing hides the header and upgrade page and sets the camera distance to 4.5; hiding
		// restores both and sets 6.5.
		g.ViewCarBtnClick();
		Assert.True(g.viewCarBackBtn.activeSelf);
		Assert.False(g.Header.activeSelf || g.CarUpgradeMainPage.activeSelf);
		Assert.Equal(4.5f, CameraSmoothFollowWithRotation.Instance.distance);
		g.HideCarBtnClick();
		Assert.False(g.viewCarBackBtn.activeSelf);
		Assert.True(g.Header.activeSelf && g.CarUpgradeMainPage.activeSelf);
		Assert.Equal(6.5f, CameraSmoothFollowWithRotation.Instance.distance);
	}

	[Fact]
	public void Tutorial_GarageBuysTheFirstCarThenRaces()
	{
		// With the help level on and no car owned, NormalCars shows car 1's prefab as its first
		// child. Both arrows are expected hidden, back disabled, and the arrow image shown.
		RCC_PlayerPrefsX.SetBool(GamePrefs.ShowHelpLevel, true);
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, new int[Cars]);
		var g = OpenGarage();
		Assert.Equal("SelectCar_1(Clone)", g.NormalCars.transform.GetChild(0).name);
		Assert.False(g.nextBtn.gameObject.activeSelf || g.prevBtn.gameObject.activeSelf);
		Assert.False(g.backBtn_1.GetComponent<Button>().interactable);
		Assert.True(g.ArrowImage.activeSelf);

		// Car 0 costs 0, so the buy succeeds without cash. After 0.25 s the ready prompt shows,
		// and it leads straight to GamePage_Day_2.
		g.CarBuyBtnClicked();
		Seconds(0.25f);
		Assert.Equal(1, Saved(GamePrefs.totalCarsUnlocked)[0]);
		Assert.True(g.youAreReadyNow.activeSelf);
		g.YouAreReadyNow();
		Frames(1);
		Assert.Equal(AllSceneNames.LoadingPage, Scene);
		Assert.Equal(AllSceneNames.GamePage_Day_2, SceneLoader.NextScene);
	}

	// ---------------------------------------------------------------- design pages, prices, in-app items

	[Theory]
	[InlineData("ColoringBtnClick", 0, "color", 135f, 2f)]
	[InlineData("RimsBtnClick", 1, "rim", 60f, 0.5f)]
	[InlineData("SpoilerBtnClick", 2, "spoiler", 0f, 2.5f)]
	[InlineData("WrapsBtnClick", 3, "wrap", 270f, 1.5f)]
	public void DesignPages_OpenFramedAndBack(string open, int page, string view, float cameraTurn, float cameraHeight)
	{
		// Each page button highlights and opens its own page index. It frames the camera with its
		// own turn and height and hides play, back and the super-car parent. Back closes every
		// page and clears the static carDesignScene flag.
		var g = OpenGarage();
		Call(g, open);
		Assert.Equal(new[] { page }, On(g.carDesignBtnHilite));
		Assert.Equal(new[] { page }, On(g.carDesignScrollViews));
		Assert.Equal(view, g.cameraViewType);
		Assert.Equal(cameraTurn, CameraSmoothFollowWithRotation.Instance.rotationOffSet.y);
		Assert.Equal(cameraHeight, CameraSmoothFollowWithRotation.Instance.height);
		Assert.False(g.playBtn.activeSelf || g.backBtn_1.activeSelf || g.SuperCarParent.activeSelf);

		g.backBtnClick_2();
		Assert.Empty(On(g.carDesignScrollViews));
		Assert.True(g.playBtn.activeSelf && g.backBtn_1.activeSelf && g.SuperCarParent.activeSelf && g.CarStrengthUI.activeSelf);
		Assert.False(g.backBtn_2.activeSelf || carSelectionHandler.carDesignScene);
	}

	/// <summary>Cars, wraps and upgrades sell at cash equal to the price; wheels and spoilers need more.</summary>
	[Theory]
	[InlineData("car", 0, true)]
	[InlineData("car", -1, false)]
	[InlineData("wheel", 0, false)]
	[InlineData("wheel", 1, true)]
	[InlineData("spoiler", 0, false)]
	[InlineData("spoiler", 1, true)]
	[InlineData("wrap", 0, true)]
	[InlineData("wrap", -1, false)]
	[InlineData("upgrade", 0, true)]
	[InlineData("upgrade", -1, false)]
	public void Prices_CashAtAndAroundThePrice(string item, int overPrice, bool sold)
	{
		// Each case opens its page and picks index 4 (car 2 for cars), capturing the buy action
		// and a check of the saved flag. Cash is set afterward, so opening the page cannot spend
		// it.
		var g = OpenGarage();
		int price = 0;
		Action buy = null;
		Func<bool> owned = null;
		switch (item)
		{
			case "car": Show(g, 2); price = CarPrice(2); buy = g.CarBuyBtnClicked; owned = () => Saved(GamePrefs.totalCarsUnlocked)[2] == 1; break;
			case "wheel": g.RimsBtnClick(); g.selectedWheel(4); price = WheelPrice(4); buy = g.buyWheelClick; owned = () => Saved(GamePrefs.totalWheelsUnlocked)[4] == 1; break;
			case "spoiler": g.SpoilerBtnClick(); g.selectedSpoiler(4); price = SpoilerPrice(4); buy = g.buySpoilerClick; owned = () => Saved(GamePrefs.totalSpoilersUnlocked)[4] == 1; break;
			case "wrap":
				g.WrapsBtnClick();
				var w = g.playerCarWraps_UI[0].GetComponent<CarWrapStatus>();
				w.selectedWrap(4); price = WrapPrice(4); buy = w.buyWrapClick; owned = () => Saved("totalWrapsUnlocked0")[4] == 1; break;
			case "upgrade":
				g.upgradeBtnClick();
				var up = g.CarStrengthUpgrade.GetComponent<IncreaseCarStrength>();
				price = up.carUpgradePrices_Nitro[0]; buy = up.Buy_Nitro; owned = () => Saved(GamePrefs.carsUpgradeLevel_Nitro)[0] == 1; break;
		}
		GamePrefs.GameCash = price + overPrice;
		buy();
		Assert.Equal(sold, owned());
		// A sale leaves overPrice; a refusal leaves cash untouched and is expected to open the
		// shop page. For example, wheel 4 costs 400: with 400 cash it is refused, with 401 it is
		// bought and 1 remains.
		Assert.Equal(sold ? overPrice : price + overPrice, GamePrefs.GameCash);
		Assert.Equal(!sold, g.shopStorePage.activeSelf);
	}

	[Theory]
	[InlineData("Buy_Speed", "AllCarSpeeds", 5, "SpeedStatusTxt", null, 0)]
	[InlineData("Buy_Acceleration", "AllCarAcc", 6, "AccStatusTxt", "AllCarAcceletation", 1000)]
	[InlineData("Buy_Handling", "AllCarHandl", 5, "HandlStatusTxt", "AllCarHandling", 2000)]
	[InlineData("Buy_Nitro", "AllCarNitro", 7, "NitroStatusTxt", "AllCarNitroConsumption", -5)]
	public void Upgrades_EachRaisesItsStatsOfTheShownCar(string buy, string stat, int add, string status, string hidden, int hiddenAdd)
	{
		// Car 2 is owned and shown, so the upgrade applies to index 2 while index 0 must stay
		// unchanged.
		Own(2);
		GamePrefs.GameCash = 1000;
		var g = OpenGarage();
		Show(g, 2);
		var before = Saved(stat);
		// Some stats also change a second saved array; for example, nitro lowers
		// AllCarNitroConsumption by 5, while speed has none.
		var hiddenBefore = hidden == null ? null : Saved(hidden);
		g.upgradeBtnClick();
		var up = g.CarStrengthUpgrade.GetComponent<IncreaseCarStrength>();
		Assert.Equal("Chysler ZT", up.carNamesTxt.text);
		Call(up, buy);
		Assert.Equal(before[2] + add, Saved(stat)[2]);
		Assert.Equal(before[0], Saved(stat)[0]);
		if (hidden != null) Assert.Equal(hiddenBefore[2] + hiddenAdd, Saved(hidden)[2]);
		// The bought stat's status text reads 1 / 3 after one tier.
		Assert.Equal("1 / 3", Get<Text>(up, status).text);
	}

	[Theory]
	[InlineData("car", 0, true)]
	[InlineData("car", 0, false)]
	[InlineData("wheel", 9, true)]
	[InlineData("wheel", 10, true)]
	[InlineData("spoiler", 9, true)]
	[InlineData("spoiler", 10, true)]
	[InlineData("wrap", 6, true)]
	public void InApp_ItemsUnlockOnlyWhenPaid(string item, int slot, bool paid)
	{
		// Car 2 is owned so the wrap case can show it and use panel 2.
		Own(2);
		var g = OpenGarage();
		GameObject purchase = null;
		Action buy = null;
		Func<bool> owned = null;
		switch (item)
		{
			// Car 1 is bought in-app directly. Wheels and spoilers at slots 9 and 10, and wrap 6,
			// go through their buy buttons, whose purchase labels are checked before buying.
			case "car": Show(g, 1); buy = g.BuyInAppCar; owned = () => Saved(GamePrefs.totalCarsUnlocked)[1] == 1 && g.playBtn.activeSelf; break;
			case "wheel": g.RimsBtnClick(); g.selectedWheel(slot); purchase = g.CarWheelPurchaseBtn; buy = g.buyWheelClick; owned = () => Saved(GamePrefs.totalWheelsUnlocked)[slot] == 1 && g.CarWheelApplyBtn.activeSelf; break;
			case "spoiler": g.SpoilerBtnClick(); g.selectedSpoiler(slot); purchase = g.CarSpoilerPurchaseBtn; buy = g.buySpoilerClick; owned = () => Saved(GamePrefs.totalSpoilersUnlocked)[slot] == 1 && g.CarSpoilerApplyBtn.activeSelf; break;
			case "wrap":
				Show(g, 2);
				g.WrapsBtnClick();
				var w = g.playerCarWraps_UI[2].GetComponent<CarWrapStatus>();
				w.selectedWrap(slot); purchase = w.CarWrapsPurchaseBtn; buy = w.buyWrapClick; owned = () => Saved("totalWrapsUnlocked2")[slot] == 1 && w.CarWrapsApplyBtn.activeSelf; break;
		}
		if (purchase != null) Assert.Equal("USD 0.99", Price(purchase, 0));
		// The paid flag is set on StoreController before buying, and ownership is expected to
		// match it. The check needs both the saved flag and the apply or play button.
		StoreController.NextPurchasePaid = paid;
		buy();
		Assert.Equal(paid, owned());
	}

	// ---------------------------------------------------------------- looks restored, cards, special event

	[Fact]
	public void Designs_SavedLooksRestoredWhenTheCarLoads()
	{
		// Sets saved looks for car 2: wheel 4, spoiler 5, and wrap 3 under car number 3. When car
		// 2 first loads, all four wheel groups show only 4, the spoiler shows 5 and the paint
		// shows wrap3. Car 0 keeps wrap0 and wheel 0.
		PlayerPrefs.SetInt("selectedCarWheel_2", 4);
		PlayerPrefs.SetInt("selectedCarSpoiler_2", 5);
		PlayerPrefs.SetInt("CarWrapTexture3", 3);
		var g = OpenGarage();
		Show(g, 2);
		var car = g.playerCarsArray[2].GetComponent<changeCarDesigns>();
		Assert.Equal(new[] { 4 }, On(car.FL).Concat(On(car.FR)).Concat(On(car.RL)).Concat(On(car.RR)).Distinct());
		Assert.Equal(new[] { 5 }, On(car.SpoilersList));
		Assert.StartsWith("wrap3", Paint(g).name);
		Assert.StartsWith("wrap0", Paint(g, 0).name);
		Assert.Equal(new[] { 0 }, On(g.playerCarsArray[0].GetComponent<changeCarDesigns>().FL));
	}

	/// <summary>A won special event's claim on the kept play UI: the card popup, then the garage.</summary>
	[Theory]
	[InlineData(2, 1)]
	[InlineData(7, 2)]
	public void SuperCarCard_PopupAdvancesTheLevelAtEightCards_TheGarageThenPlaysTheSuperCar(int cards, int levelAfter)
	{
		// Super car 1 starts with 2 or 7 cards. One claim adds a card, and the level should stay 1
		// at 3 cards and become 2 at 8.
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.SuperCarCardsData, new[] { cards, 0, 0, 0, 0 });
		// Builds a play scene holding GameController, its total UI and an inactive card popup
		// whose named fields and eight card icons are its own children.
		var gc = Host.Build(() =>
		{
			var g = Add<GameController>();
			g.gameObject.AddComponent<PlayAreaTotalUI>().gameController = g;
			var p = Add<SpecialCarCardUnlockPopup>("CardUnlock", g.gameObject, false);
			foreach (var f in new[] { "LockedObj", "UnlockedObj", "ClaimBtn", "NextBtn", "cardIcon" }) Set(p, f, Go(f, p.gameObject));
			Children(p.cardIcon, 8);
			g.SpecialCarCardPopup = p.gameObject;
			Fill(g);
			g.playerCarRef = null;
			return g;
		});
		MenuPageHandler.SpecialEventPlaying = true;
		gc.ClaimRewardsBtnClicked();
		var popup = gc.SpecialCarCardPopup.GetComponent<SpecialCarCardUnlockPopup>();
		Assert.True(popup.LockedObj.activeSelf);
		Assert.False(popup.UnlockedObj.activeSelf || popup.ClaimBtn.activeSelf || popup.NextBtn.activeSelf);
		// After just over a second the locked view is gone. The only active icon is the one at
		// index cards, the card just won.
		Seconds(1.05f);
		Assert.False(popup.LockedObj.activeSelf);
		Assert.Equal(new[] { cards }, On(popup.cardIcon));
		Assert.Equal(levelAfter, RCC_PlayerPrefsX.GetInt(GamePrefs.SuperCarLevel));
		popup.ClaimBtnClick();
		Assert.True(popup.NextBtn.activeSelf);

		// The garage then counts the extra card and offers play only when the level reached 2.
		var garage = OpenGarage();
		garage.ShowSuperCars(1);
		Assert.Equal(cards + 1 + "/8", garage.CardsUnlockedTxt.text);
		Assert.Equal(levelAfter == 2, garage.PlayBtn_SpecialCars.activeSelf);
	}

	[Fact]
	public void SpecialEvent_LevelFailGoesBackToTheMenu()
	{
		// The fail screen's next button is expected to go through loading to the menu.
		Add<SpecialEventLevelFail>().NextBtnClicked();
		Frames(1);
		Assert.Equal(AllSceneNames.LoadingPage, Scene);
		Assert.Equal(AllSceneNames.MenuPage, SceneLoader.NextScene);
	}
}
