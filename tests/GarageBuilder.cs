/*
 * Builds the garage scene the tests open. OpenGarage registers the garage prefab, one car prefab
 * per index, and an UpgradePage scene that adds AddAllCarSel, then loads that scene and returns
 * carSelectionHandler.mee. GaragePrefab first runs Fill so every unset serialized object, widget
 * or audio field has an object of its own. It then wires tiles, colour and wrap panels, super-car
 * cards, the strength upgrade and the camera, with prices taken from the shared price functions.
 * Services is called before OpenGarage, in the test constructor and again after a restart.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage as its scene holds it: the prefab "carSelectionHandler" (the handler on a child, the special event's
/// confirmation beside it, so it stays visible when play hides the garage) and the car prefabs
/// "Car_Prefabs/CarSelCars/SelectCar_n"; the objects the menu left running (plugins, language, sound).
/// </summary>
public partial class GarageTests
{
	/// <summary>
	/// Cars is the length of every per-car array and the number of car prefabs. Items sizes the
	/// wheel and spoiler tiles, prices and part children, 11 each with index 0 included. Wraps
	/// sizes each car's wrap tiles, prices and materials.
	/// </summary>
	const int Cars = 20, Items = 11, Wraps = 7;
	/// <summary>
	/// Prices grow linearly with the index, so index 0 is always free. For example, car 2 costs
	/// 10000, wheel 4 costs 400, spoiler 4 costs 600 and wrap 4 costs 800. The tests compute
	/// expected cash and labels from these same functions.
	/// </summary>
	static int CarPrice(int car) => 5000 * car;
	static int WheelPrice(int n) => 100 * n;
	static int SpoilerPrice(int n) => 150 * n;
	static int WrapPrice(int n) => 200 * n;
	/// <summary>
	/// The three speed tiers sum to 1800, which a test uses as cash to buy all three exactly. The
	/// other stats get distinct arrays below, so a shown price tells which stat it belongs to.
	/// </summary>
	static readonly int[] SpeedPrices = { 300, 600, 900 };
	/// <summary>
	/// Preset k gives different albedo and emission colours, so paint checks can tell which preset
	/// and which channel reached the body. For example, preset 3 gives albedo (0.3, 0.5, 0, 1) and
	/// emission (0, 0.3, 0.5, 1).
	/// </summary>
	static Color Albedo(int preset) => new Color(preset / 10f, 0.5f, 0, 1);
	static Color Emission(int preset) => new Color(0, preset / 10f, 0.5f, 1);

	/// <summary>
	/// Fill creates the objects for these field names inactive; every other GameObject field it
	/// fills starts active.
	/// </summary>
	static readonly string[] StartHidden = { "SuperCars", "backBtn_2", "backBtn_3", "settingsPage", "CarStrengthUpgrade", "TimerObject",
		"BackBtn_FromSupercars", "shopStorePage", "Shop_backBtn", "viewCarBackBtn", "youAreReadyNow", "ArrowImage", "LoadingImg", "scaleImage" };

	/// <summary>
	/// Builds one Plugins object carrying PluginManager and the five service components, plus
	/// separate objects for the language and sound controllers.
	/// </summary>
	static void Services() => Host.Build(() =>
	{
		var p = Go("Plugins");
		p.AddComponent<PluginManager>();
		foreach (var t in new[] { typeof(BridgeManager_Caltavo), typeof(InappPurchaseHandler), typeof(GameDataHandler), typeof(ServerDataHandler), typeof(GooglePlayGamesHandler) })
			p.AddComponent(t);
		Add<LanguageHandler>();
		Add<SoundController>();
	});

	/// <summary>The garage scene: AddAllCarSel brings in the garage prefab, which shows the saved car.</summary>
	static carSelectionHandler OpenGarage()
	{
		Host.RegisterPrefab("carSelectionHandler", GaragePrefab);
		// The tutorial key maps to the same builder, so both paths give the same layout.
		Host.RegisterPrefab("carSelectionHandler_Tutorial", GaragePrefab);
		for (int n = 1; n <= Cars; n++)
		{
			// Copies n so that each lambda keeps its own index. A for-loop variable is shared by
			// all closures, so every prefab would otherwise be built with 21.
			int k = n;
			Host.RegisterPrefab("Car_Prefabs/CarSelCars/SelectCar_" + k, () => CarPrefab(k));
		}
		// Loading UpgradePage adds AddAllCarSel, which the tests rely on to bring in the garage
		// prefab.
		Host.RegisterScene(AllSceneNames.UpgradePage, () => Add<AddAllCarSel>());
		Host.LoadSceneNow(AllSceneNames.UpgradePage);
		// Waits two frames before reading carSelectionHandler.mee, which the tests expect to hold
		// the opened garage by then.
		Frames(2);
		return carSelectionHandler.mee;
	}

	static GameObject CarPrefab(int n)
	{
		var car = Go("SelectCar_" + n);
		car.tag = "Player";
		var d = car.AddComponent<changeCarDesigns>();
		d.thisCarIndex = n;
		// Each wheel position and the spoiler list gets Items children named with their index, so
		// On(car.FL) reports which wheel index is shown.
		d.FL = Parts("FL", car); d.FR = Parts("FR", car); d.RL = Parts("RL", car); d.RR = Parts("RR", car);
		d.SpoilersList = Parts("Spoilers", car);
		// Wrap materials are named wrap0 to wrap6, with textures wrapTex0 to wrapTex6. Assertions
		// identify by name prefix which wrap, or which texture, ended up on the body.
		d.carWrapTextures = Enumerable.Range(0, Wraps).Select(i => new Material { name = "wrap" + i, mainTexture = new Texture2D(8, 8) { name = "wrapTex" + i } }).ToArray();
		var body = Add<MeshRenderer>("Body", car);
		// Slot 1 holds the paint material that the tests' Paint reads; slot 0 is a separate glass
		// material.
		body.sharedMaterials = new[] { new Material { name = "glass" }, d.carWrapTextures[0] };
		var b = car.AddComponent<GetCarBody>();
		b.carBody = body;
		// colorIndex 1 points at the paint slot set just above.
		b.colorIndex = 1;
		var c = car.AddComponent<SetCarDefaultColor>();
		// Fields color_1 to color_6 get [albedo, emission] pairs; preset 1 is the colour the wrap
		// test expects back after choosing wrap 0.
		for (int k = 1; k <= 6; k++) Set(c, "color_" + k, new[] { Albedo(k), Emission(k) });
		return car;
	}

	static GameObject Parts(string name, GameObject parent)
	{
		var p = Go(name, parent);
		// Children are named name0 to name10 under a group named name.
		for (int i = 0; i < Items; i++) Go(name + i, p);
		return p;
	}

	static GameObject GaragePrefab()
	{
		var root = Go("carSelectionHandler");
		var g = Add<carSelectionHandler>("Garage", root);
		// Fill runs first so the wiring below can use the generated objects, such as playBtn,
		// profile_Button, SuperCars and CarStrengthUpgrade.
		Fill(g);
		g.conformationPannel = Go("conformationPannel", root, false);
		g.playBtn.AddComponent<Button>();
		g.backBtn_1.AddComponent<Button>();
		g.GameCashText.text = "0";
		Go("open", g.profile_Button, false);
		Children(g.DefaultWheelImg, Cars);
		Children(g.ColorApplyBtns, 6);
		// Buy buttons get an icon at child 0 and a price label at child 1, which Price reads by
		// default. Purchase buttons have their label at child 0, which the in-app test reads.
		foreach (var btn in new[] { g.CarWheelBuyBtn, g.CarSpoilerBuyBtn }) { Go("icon", btn); Label(btn, "price"); }
		Label(g.CarWheelPurchaseBtn, "price");
		Label(g.CarSpoilerPurchaseBtn, "price");
		g.playerCarwheelsUI = Tiles(Items, "Wheel", g.gameObject);
		g.playerCarSpoilersUI = Tiles(Items, "Spoiler", g.gameObject);
		// The four design pages are in the order colour, rims, spoiler, wraps, matching the page
		// indexes in DesignPages_OpenFramedAndBack.
		g.carDesignBtnHilite = Children(g.gameObject, 4, "hilite");
		g.carDesignScrollViews = Children(g.gameObject, 4, "scroll");
		g.SpecialCardsPos = Children(g.gameObject, 2, "cardsPos");
		g.playerCarsArray = new GameObject[Cars];
		g.carPrices = Enumerable.Range(0, Cars).Select(CarPrice).ToArray();
		g.WheelPrices = Enumerable.Range(0, Items).Select(WheelPrice).ToArray();
		g.SpoilerPrices = Enumerable.Range(0, Items).Select(SpoilerPrice).ToArray();
		// One colour panel per car, each holding six paint buttons. carValue is 1-based (index +
		// 1) and colorValue is the preset 1 to 6, so child 2 of panel 0 paints car 1 with preset
		// 3.
		g.carsColorsArray = Enumerable.Range(0, Cars).Select(i =>
		{
			var panel = Go("colors" + i, g.gameObject);
			for (int k = 1; k <= 6; k++)
			{
				var b = Add<ChangeColorOfCar>("paint" + k, panel);
				b.carValue = i + 1;
				b.colorValue = k;
			}
			return panel;
		}).ToArray();
		// Wrap panels are numbered from 1 too. The tests pair car index 0 with the keys
		// totalWrapsUnlocked0 and CarWrapTexture1.
		g.playerCarWraps_UI = Enumerable.Range(0, Cars).Select(i => WrapPanel(i + 1, g.gameObject)).ToArray();
		g.SuperCarsArray = Children(g.SuperCars, 5, "superCar");
		// Five card lists, each holding eight cards with two children. The super-car test expects
		// child 1 to be active on cards not yet collected.
		g.SuperCarsCardsList = Children(g.gameObject, 5, "cards").Select(list =>
		{
			foreach (var card in Children(list, 8, "card")) Children(card, 2);
			return list;
		}).ToArray();
		// The upgrade component goes on the CarStrengthUpgrade object that Fill made. Its own
		// fields are filled separately before the prices are set.
		var up = g.CarStrengthUpgrade.AddComponent<IncreaseCarStrength>();
		Fill(up);
		up.carUpgradePrices_Speed = SpeedPrices;
		up.carUpgradePrices_Acc = new[] { 310, 610, 910 };
		up.carUpgradePrices_Handle = new[] { 320, 620, 920 };
		up.carUpgradePrices_Nitro = new[] { 330, 630, 930 };
		// The camera field is set by name and follows NormalCars; the view and design-page tests
		// read the camera through CameraSmoothFollowWithRotation.Instance.
		Set(g, "CameraScript", Add<CameraSmoothFollowWithRotation>("Camera", g.gameObject));
		Get<CameraSmoothFollowWithRotation>(g, "CameraScript").target = g.NormalCars.transform;
		Set(g, "CameraResetOffset", new Vector3(0, 30, 0));
		Set(g, "CameraResetheight", 1.5f);
		return root;
	}

	static GameObject WrapPanel(int carNumber, GameObject parent)
	{
		var w = Add<CarWrapStatus>("wraps" + carNumber, parent, false);
		w.carNumber = carNumber;
		w.playerCarWrapssUI = Tiles(Wraps, "Wrap", w.gameObject);
		w.CarWrapsBuyBtn = Go("buy", w.gameObject);
		Go("icon", w.CarWrapsBuyBtn);
		Label(w.CarWrapsBuyBtn, "price");
		w.CarWrapsPurchaseBtn = Go("purchase", w.gameObject);
		Label(w.CarWrapsPurchaseBtn, "price");
		w.CarWrapsApplyBtn = Go("apply", w.gameObject);
		w.WrapPrices = Enumerable.Range(0, Wraps).Select(WrapPrice).ToArray();
		return w.gameObject;
	}

	/// <summary>A shop tile: child 1 the status text, child 2 the lock, child 3 the selection marker.</summary>
	static GameObject[] Tiles(int n, string name, GameObject parent) => Enumerable.Range(0, n).Select(i =>
	{
		var t = Go(name + i, parent);
		Go("icon", t);
		Label(t, "status");
		Go("lock", t);
		Go("marker", t, false);
		return t;
	}).ToArray();

	static GameObject[] Children(GameObject parent, int n, string name = "child") =>
		Enumerable.Range(0, n).Select(i => Go(name + i, parent)).ToArray();

	/// <summary>Every serialized object or widget field not yet set gets an object of its own, named after the field.</summary>
	static void Fill(Component c)
	{
		// DeclaredOnly limits filling to fields declared on the component's own type; inherited
		// fields stay as they are.
		foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			// Skips private fields without SerializeField, and fields already holding a live Unity
			// object. The implicit bool check on o treats a destroyed object as unset.
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.GetValue(c) is UnityEngine.Object o && o) continue;
			// GameObject fields become named children, inactive when listed in StartHidden.
			// Graphic, Selectable and AudioSource fields get a child carrying that component.
			// Other field types, arrays included, are left empty.
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Go(f.Name, c.gameObject, !StartHidden.Contains(f.Name)));
			else if (f.FieldType.IsSubclassOf(typeof(Graphic)) || f.FieldType.IsSubclassOf(typeof(Selectable)) || f.FieldType == typeof(AudioSource))
				f.SetValue(c, Go(f.Name, c.gameObject).AddComponent(f.FieldType));
		}
	}
}
