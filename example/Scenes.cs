/*
 * Builds every asset and scene of the game in code. Register first calls RegisterAssets, which
 * creates the purchasable items, trucks, modes, levels, ad placements and ad config and keeps them
 * in the static fields. It then registers one builder delegate per scene name with Host. Each
 * builder reads those static fields when it runs, so scenes built after a later Register see only
 * the newest set. Small helpers create named GameObjects and attach UI event callbacks, so the
 * game's scripts find their objects both by name and through the fields set here.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes and assets, built in code with the objects named as the game's code finds them and
/// the fields set that its inspector would set. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each name becomes one placement asset under "Ads/Placements/" and one key of placements. The
	/// config lookups for "selectvehicle" and "gamepause" need both names to be in this list, or
	/// the dictionary lookup throws.
	/// </summary>
	public static readonly string[] PlacementNames = { "menu", "gamepause", "selectmode", "selectvehicle", "shop", "gamewin", "gamelost", "menulast" };
	/// <summary>
	/// Each entry becomes a network asset under "Ads/Networks/" whose asset name is exactly this
	/// string. MGAdmobManager recognises its own network by comparing a socket's network name with
	/// "Admob", so the spelling matters.
	/// </summary>
	public static readonly string[] NetworkNames = { "UnityAds", "Applovin", "Upsight", "Chartboost", "Adcolony", "Admob", "Heyzap", "Jalnovio" };
	/// <summary>
	/// Number of levels in each truck and mode pair. Level numbers run on across all nine pairs, so
	/// 4 per pair gives levels 1 to 36. The level pager on the menu gets exactly this many dots.
	/// </summary>
	public const int LevelsPerMode = 4;

	/// <summary>
	/// Set by RegisterAssets and stays null until Register has run.
	/// </summary>
	public static Store store;
	/// <summary>
	/// These items are shared by the store list, the trucks and the menu popups. allTrucks carries
	/// truck2 and truck3 as its unlockOther items.
	/// </summary>
	public static Inapp removeAds, truck2, truck3, allTrucks, skip;
	/// <summary>
	/// One pack per truck, index matching trucks; each pack unlocks that truck's Weather and Exam
	/// modes.
	/// </summary>
	public static Inapp[] modePacks;
	/// <summary>
	/// Indexed 0 to 2, the same index used for the first dimension of modes.
	/// </summary>
	public static SingleTruck[] trucks;
	/// <summary>[truck, difficulty] in the order of Modes.ModeTypes.</summary>
	public static SingleMode[,] modes;
	/// <summary>
	/// Keyed by placement name; the values are the same objects that are registered as assets.
	/// </summary>
	public static Dictionary<string, MGAdsPlacementObject> placements;
	/// <summary>
	/// The same object is handed to the ads listener for both Android and iOS.
	/// </summary>
	public static MGAdsConfig config;

	/// <summary>Registers the assets and the six scenes; call it again for a fresh set of assets.</summary>
	public static void Register() {
		// Each call builds brand-new asset objects and overwrites the static fields, so every
		// scene built afterwards references only the latest set.
		RegisterAssets();
		Host.RegisterScene("Init", BuildInit);
		Host.RegisterScene("Menu", BuildMenu);
		// PreGame and PreMenu each contain just their one component.
		Host.RegisterScene("PreGame", () => Obj("PreGame").AddComponent<PreGame>());
		Host.RegisterScene("PreMenu", () => Obj("PreMenu").AddComponent<PreMenu>());
		Host.RegisterScene("Game", BuildGame);
		Host.RegisterScene("AfterMenu", () => { Obj("AfterMenu").AddComponent<BackButton>(); Label("Thanks", null, "Thanks for playing"); });
	}

	// ---- helpers ----
	public static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0) {
		// Creates a named object, optionally parented, at local position (x, 0, 0), and sets its
		// active state last. Callers add components after this returns, so on an inactive object
		// those components do not get Awake until the object is activated.
		GameObject go = new GameObject(name);
		// Parenting comes before the position, so x is an offset from the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, 0, 0);
		go.SetActive(active);
		return go;
	}
	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
	static UILabel Label(string name, GameObject parent, string text = "", bool active = true) {
		UILabel l = Obj(name, parent, active).AddComponent<UILabel>();
		l.text = text;
		return l;
	}
	static UI2DSprite Sprite2D(string name, GameObject parent, bool active = true) { return Obj(name, parent, active).AddComponent<UI2DSprite>(); }
	/// <summary>
	/// Every callback is added to the button's onClick list in the order given. HelpBack, for
	/// example, closes help and then plays the main panel tween.
	/// </summary>
	static GameObject Button(string name, GameObject parent, params EventDelegate.Callback[] onClick) {
		GameObject go = Obj(name, parent);
		UIButton b = go.AddComponent<UIButton>();
		foreach (EventDelegate.Callback c in onClick) EventDelegate.Add(b.onClick, c);
		return go;
	}
	/// <summary>
	/// Attaches press and release callbacks to the same object, for controls that act only while
	/// held down.
	/// </summary>
	static GameObject Hold(string name, GameObject parent, EventDelegate.Callback press, EventDelegate.Callback release) {
		GameObject go = Obj(name, parent);
		UIEventTrigger t = go.AddComponent<UIEventTrigger>();
		EventDelegate.Add(t.onPress, press);
		EventDelegate.Add(t.onRelease, release);
		return go;
	}
	/// <summary>
	/// Makes a blank 64 by 64 texture wrapped as a sprite with a centred pivot. Only the texture
	/// name tells one such sprite from another.
	/// </summary>
	static Sprite Art(string name) { Texture2D t = new Texture2D(64, 64) { name = name }; return Sprite.Create(t, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f)); }
	/// <summary>
	/// Registers the object under path and returns the same object, so it can be assigned in the
	/// same expression.
	/// </summary>
	static T Asset<T>(string path, T asset) where T : Object { Host.RegisterAsset(path, asset); return asset; }
	/// <summary>
	/// Creates an Inapp whose asset name equals its key. unlockOther lists items granted along with
	/// it.
	/// </summary>
	static Inapp Item(string key, params Inapp[] unlockOther) {
		Inapp i = ScriptableObject.CreateInstance<Inapp>();
		i.inappKey = key; i.unlockOther = unlockOther; i.name = key;
		return i;
	}
	static void Tween(GameObject go, int group, Vector3 from, Vector3 to) {
		// Adds a 0.3 s position tween from from to to in the given group. The tween is disabled,
		// so it does not run by itself when the scene starts.
		TweenPosition tp = go.AddComponent<TweenPosition>();
		tp.tweenGroup = group; tp.from = from; tp.to = to; tp.duration = 0.3f; tp.enabled = false;
	}

	// ---- assets ----
	static void RegisterAssets() {
		// Purchasable items that don't belong to any one truck; these are added to the store list
		// below.
		removeAds = Item("access");
		truck2 = Item("truck2");
		truck3 = Item("truck3");
		allTrucks = Item("all_trucks", truck2, truck3);
		skip = Item("skip_level");
		trucks = new SingleTruck[3];
		// Three trucks by three difficulties.
		modes = new SingleMode[3, 3];
		modePacks = new Inapp[3];
		// Collects every Inapp the store is given; per-truck items are appended inside the loop.
		List<Inapp> items = new List<Inapp> { removeAds, truck2, truck3, allTrucks, skip };
		string[] modeNames = { "Normal", "Weather", "Exam" };
		// Global level counter. It is incremented once per level across both loops and never
		// reset, so every level prefab gets a unique number.
		int number = 1;
		for (int t = 0; t < 3; t++) {
			SingleTruck truck = ScriptableObject.CreateInstance<SingleTruck>();
			// Truck 1 gets its own Item with an empty key, which is never added to the store list.
			// Trucks 2 and 3 reuse the items that are in the store.
			truck.inapp = t == 0 ? Item("") : t == 1 ? truck2 : truck3;
			truck.vehicleName = "Truck " + (t + 1);
			// These paths must match the prefab path and the "_Slippy" alias that MakeTruck
			// registers for the same number.
			truck.vehicleResourcesPath = "Trucks/Truck_" + (t + 1);
			truck.slippyVehicleResourcesPath = "Trucks/Truck_" + (t + 1) + "_Slippy";
			// The cast assumes that index 0 to 2 lines up with the order of Trucks.TruckTypes.
			truck.truck = (Trucks.TruckTypes)t;
			truck.num = t + 1;
			trucks[t] = truck;
			MakeTruck(t + 1);
			for (int d = 0; d < 3; d++) {
				SingleMode mode = ScriptableObject.CreateInstance<SingleMode>();
				// Normal gets an empty key. The others join the lowercased mode name and the truck
				// number, for example t = 0 and d = 2 give "exam_truck1".
				mode.inappKey = d == 0 ? string.Empty : modeNames[d].ToLowerInvariant() + "_truck" + (t + 1);
				mode.name = modeNames[d];
				mode.truck = truck;
				// The cast ties d to the order of Modes.ModeTypes, which is also the second index
				// of modes.
				mode.difficulty = (Modes.ModeTypes)d;
				mode.levels = new SingleLevel[LevelsPerMode];
				// i is the position inside the mode and number is the global index. For truck 2 (t
				// = 1) in Weather (d = 1), the fifth pair, the levels are numbered 17 to 20.
				for (int i = 0; i < LevelsPerMode; i++, number++) {
					SingleLevel level = ScriptableObject.CreateInstance<SingleLevel>();
					// position is 1-based, and only the first level of each mode starts unlocked.
					level.number = number; level.position = i + 1; level.isUnlocked = i == 0;
					// Three target times in falling order: 60, 45 and 30.
					level.targetTime = 60; level.targetTime2 = 45; level.targetTime3 = 30;
					mode.levels[i] = level;
					// The prefab path uses the global number, for example "Levels/Level_17".
					MakeLevel(number);
				}
				modes[t, d] = mode;
			}
			// The pack unlocks the Weather and Exam modes of this truck; SingleMode objects are
			// passed here as Inapp items.
			modePacks[t] = Item("modes_truck" + (t + 1), modes[t, 1], modes[t, 2]);
			// Weather and Exam point back to their pack as parent; Normal has no parent.
			modes[t, 1].parent = modePacks[t];
			modes[t, 2].parent = modePacks[t];
			// The chain runs Normal to Weather to Exam; Exam's nextMode is left unset.
			modes[t, 0].nextMode = modes[t, 1];
			modes[t, 1].nextMode = modes[t, 2];
			// The pack and its two modes go into the store. Normal modes never do, so the store
			// ends with 5 + 3 × 3 = 14 items.
			items.AddRange(new Inapp[] { modePacks[t], modes[t, 1], modes[t, 2] });
		}
		// The Normal mode of trucks 1 and 2 leads to the next truck; truck 3's Normal mode has no
		// nextTruck.
		for (int t = 0; t < 2; t++) modes[t, 0].nextTruck = trucks[t + 1];
		// Registered under the path "Store" and also kept in the static field for the Init scene.
		store = Asset("Store", ScriptableObject.CreateInstance<Store>());
		store.google_key = "BILLING_PUBLIC_KEY";
		store.inapps = items.ToArray();

		// One network asset per name. No placement socket refers to these assets, because every
		// placement gets an empty socket array.
		foreach (string n in NetworkNames) {
			MGAdsNetworkObject net = ScriptableObject.CreateInstance<MGAdsNetworkObject>();
			net.name = n;
			Asset("Ads/Networks/" + n, net);
		}
		placements = new Dictionary<string, MGAdsPlacementObject>();
		foreach (string n in PlacementNames) {
			MGAdsPlacementObject p = ScriptableObject.CreateInstance<MGAdsPlacementObject>();
			// With no sockets, no placement names any network. MGAdmobManager.AddAds therefore
			// skips the Admob record for "gamepause" and caches no Admob ads.
			p.name = n; p.interval = 1; p.sockets = new MGAdsSocket[0];
			placements[n] = Asset("Ads/Placements/" + n, p);
		}
		// Two interstitials, indexes 0 and 1. Each data asset and its image asset share the index
		// in their paths, and _filePath holds that index as text.
		for (int i = 0; i < 2; i++) {
			MGJalnovioInterstitial inter = ScriptableObject.CreateInstance<MGJalnovioInterstitial>();
			inter._appId = i + 1; inter._link = "https://store.example/app/" + (i + 1); inter._path = string.Empty; inter._position = i; inter._filePath = i.ToString();
			Asset("Ads/Interstitials/Data/" + i, inter);
			Asset("Ads/Interstitials/Images/" + i, new Texture2D(512, 512));
		}
		// A single banner at index 0, the same position the menu's MGBanner is given.
		MGJalnovioBanner banner = ScriptableObject.CreateInstance<MGJalnovioBanner>();
		banner._appId = 1; banner._link = "https://store.example/app/1"; banner._path = string.Empty; banner._position = 0; banner._filePath = "0";
		Asset("Ads/Banners/Data/0", banner);
		Asset("Ads/Banners/Images/0", new Texture2D(320, 50));

		config = new MGAdsConfig();
		config.adcolonyAppId = "ADCOLONY_APP_ID";
		config.unityAdsGameId = "UNITY_ADS_GAME_ID";
		config.admobTestDevice = string.Empty;
		// Each config record points at a placement object taken from the dictionary, not at a
		// name, so it shares the object the listener receives.
		config.adcolonyPlacements = new[] { new MGAdsConfig.AdColonyPlacement { MGplacement = placements["selectvehicle"], ADplacement = "ADCOLONY_ZONE" } };
		config.admobPlacements = new[] { new MGAdsConfig.AdmobRecord { MGplacement = placements["gamepause"], placementId = "ADMOB_UNIT_ID" } };
		// Both image lists are left empty.
		config.jalnovioBanners = new MGAdsConfig.JalnovioImage[0];
		config.jalnovioInterstitials = new MGAdsConfig.JalnovioImage[0];
	}

	/// <summary>A truck: six points tagged "Check" that the parking area counts.</summary>
	static void MakeTruck(int n) {
		// Host builds the prefab from this delegate. The same prefab is registered again under the
		// "_Slippy" path, so both truck paths resolve to one object.
		GameObject prefab = Host.MakePrefab("Trucks/Truck_" + n, () => {
			GameObject go = Obj("Truck_" + n);
			go.AddComponent<Vehicle>();
			Drivetrain drivetrain = go.AddComponent<Drivetrain>();
			// The controller is given the drivetrain on the same object.
			go.AddComponent<MobileCarController>().drivetrain = drivetrain;
			// Six "Check" points, Check_1 to Check_6, sit at local x = 1 to 6 through Obj's x
			// parameter.
			for (int i = 1; i <= 6; i++) Obj("Check_" + i, go, true, i).AddComponent<Collider>().tag = "Check";
			return go;
		});
		Host.RegisterAsset("Trucks/Truck_" + n + "_Slippy", prefab);
	}

	/// <summary>A level: start, two ordered checkpoints, the mid checkpoint, the parking area and a cone.</summary>
	static void MakeLevel(int n) {
		// Every level has the same layout; only its start position and level 2's extra component
		// differ.
		Host.MakePrefab("Levels/Level_" + n, () => {
			GameObject go = Obj("Level_" + n);
			GameLevel level = go.AddComponent<GameLevel>();
			level.vehiclePosition = Obj("Start", go).transform;
			// The start moves back one unit per level number, for example level 17 starts at z =
			// -47.
			level.vehiclePosition.localPosition = new Vector3(0, 0, -30 - n);
			for (int i = 1; i <= 2; i++) {
				GameObject cp = Obj("Checkpoint_" + i, go);
				cp.AddComponent<Renderer>();
				cp.AddComponent<Collider>().isTrigger = true;
				// The two ordered checkpoints get checkpointPostion 1 and 2; both are trigger
				// colliders with a renderer.
				cp.AddComponent<LevelCheckpoint>().checkpointPostion = i;
			}
			GameObject mid = Obj("MidCheckpoint", go);
			mid.AddComponent<Collider>().isTrigger = true;
			mid.AddComponent<MidCheckpoint>();
			GameObject finish = Obj("Finish", go);
			finish.AddComponent<Collider>().isTrigger = true;
			LevelFinish lf = finish.AddComponent<LevelFinish>();
			// The parking "Area" object is both the container and the only renderer that
			// LevelFinish is given.
			lf.container = Obj("Area", finish);
			lf.container.AddComponent<Renderer>();
			lf.renderers = new[] { lf.container };
			// The obstacle cone sits at local x = 5 from the level root.
			Obj("Cone", go, true, 5).AddComponent<Obstacle>();
			// Level 2 is kept as a hierarchical prefab, built from its compiled version.
			if (n == 2) go.AddComponent<HierarchicalPrefabInstance>();
			return go;
		});
	}

	// ---- Init ----
	static void BuildInit() {
		// ScreenController gets the store, three named clips and the starting selection, all taken
		// from the static asset fields.
		ScreenController sc = Obj("ScreenController").AddComponent<ScreenController>();
		sc.storeObject = store;
		sc.menuMusic = new AudioClip { name = "menu_music" };
		sc.sparkSound = new AudioClip { name = "spark" };
		sc.tapSound = new AudioClip { name = "tap" };
		// The start is truck 1, its Normal mode and that mode's first level, the only level
		// unlocked there at first.
		sc.currentTruck = trucks[0];
		sc.currentMode = modes[0, 0];
		sc.currentLevel = modes[0, 0].levels[0];

		GameObject analytics = Obj("MGAnalytics");
		analytics.AddComponent<GoogleAnalyticsV3>();
		// Analytics gets the same store object as ScreenController.
		analytics.AddComponent<MGAnalytics>().store = store;

		MGAdsListener ads = Obj("MGAdsListener").AddComponent<MGAdsListener>();
		// The listener gets every placement, copied from the dictionary's values into an array.
		ads.placements = new List<MGAdsPlacementObject>(placements.Values).ToArray();
		ads.configAndroid = config;
		ads.configIOS = config;

		GameObject loader = Obj("Loader");
		PreInit pre = loader.AddComponent<PreInit>();
		// The loader object is its own root, and its "Bar" child is the 400-wide foreground.
		pre.rootGameObject = loader;
		pre.foreground = Obj("Bar", loader);
		pre.foreground.AddComponent<UI2DSprite>().width = 400;
		pre.foreground.AddComponent<UIPanel>();
		// Each of the Init, Menu, Game and AfterMenu scenes gets a BackButton object.
		Obj("BackButton").AddComponent<BackButton>();
	}

	// ---- Menu ----
	static void BuildMenu() {
		// The menu's buttons below bind MenuController methods directly, so mc is created first.
		MenuController mc = Obj("MenuController").AddComponent<MenuController>();
		mc.music = new AudioClip { name = "menu_music" };
		GameObject ui = Obj("UI");

		// Panels slide left by DifficultyPanel's x on each Show.
		GameObject start = Obj("StartPanel", ui);
		// The three panels sit at x = 0, 1500 and 3000.
		GameObject difficulty = Obj("DifficultyPanel", ui, true, 1500);
		GameObject levels = Obj("LevelsPanel", ui, true, 3000);
		// The panel order is start, difficulty, levels, and the start panel is the current one at
		// first.
		mc.panels = new[] { start, difficulty, levels };
		mc.currentPanel = start;
		// The wrapper starts inactive inside LevelsPanel.
		mc.levelsWrapper = Obj("LevelsWrapper", levels, false);

		Menu menu = Obj("Menu", ui).AddComponent<Menu>();
		GameObject mgo = menu.gameObject;
		// mainPanel is a child of UI, a sibling of the Menu object rather than one of its
		// children.
		menu.mainPanel = Obj("MainPanel", ui);
		menu.mainPanel.AddComponent<UIPanel>();
		// The main panel's group 2 tween slides it from y = 600 to 0. MenuOpen and MenuClose share
		// a group 1 tween that moves them from 0 to y = -200.
		Tween(menu.mainPanel, 2, new Vector3(0, 600, 0), Vector3.zero);
		menu.menuOpen = Obj("MenuOpen", mgo); menu.menuOpen.AddComponent<UI2DSprite>();
		menu.menuClose = Obj("MenuClose", mgo); menu.menuClose.AddComponent<UI2DSprite>();
		Tween(menu.menuOpen, 1, Vector3.zero, new Vector3(0, -200, 0));
		Tween(menu.menuClose, 1, Vector3.zero, new Vector3(0, -200, 0));
		// Both back buttons reload PreMenu through this one callback; both start hidden.
		EventDelegate.Callback toStart = () => Application.LoadLevel("PreMenu");
		menu.back = Button("Back", mgo, toStart); menu.back.SetActive(false);
		menu.levelback = Button("LevelBack", mgo, toStart); menu.levelback.SetActive(false);
		// HelpBack first calls CloseHelp, then plays the main panel's tween forward.
		menu.helpback = Button("HelpBack", mgo, menu.CloseHelp, () => menu.mainPanel.GetComponent<TweenPosition>().Play(true)); menu.helpback.SetActive(false);
		menu.starsCount = Label("StarsCount", mgo, "0");
		// StarsInfo goes on the same object as the star count label.
		menu.starsCount.gameObject.AddComponent<StarsInfo>();
		GameObject removeAdsButton = Obj("RemoveAds", menu.mainPanel);
		menu.removeAds = removeAdsButton.AddComponent<RemoveAdsButton>();
		// The remove-ads button is tied to the "access" item created in RegisterAssets.
		menu.removeAds.removeAdsObject = removeAds;
		Obj("Help", menu.mainPanel).AddComponent<ShowHelp>();
		// These six buttons call MenuController methods directly, in the order they appear on the
		// main panel.
		Button("RateButton", menu.mainPanel, mc.showRate);
		Button("InfoButton", menu.mainPanel, mc.openInfo);
		Button("OptionsButton", menu.mainPanel, mc.openOptions);
		Button("Achievements", menu.mainPanel, mc.showAchievements);
		Button("Score", menu.mainPanel, mc.showScore);
		Button("Restore", menu.mainPanel, mc.restoreInapps);

		// Popups.
		mc.infoPopup = Obj("InfoPopup", ui, false);
		Button("CloseInfo", mc.infoPopup, mc.closeInfo);
		mc.buyPanel = Obj("BuyPanel", ui, false);
		Button("CloseBuy", mc.buyPanel, mc.hideBuyPopup);
		mc.paymentInfoPanel = Obj("PaymentInfo", ui, false);
		mc.menuOverlay = Obj("MenuOverlay", ui, false);
		ShowUpgrades upgrades = Obj("Upgrades", menu.mainPanel).AddComponent<ShowUpgrades>();
		upgrades.popup = Obj("UpgradesPopup", ui, false);
		// The close callback captures upgrades and only deactivates its popup.
		Button("CloseUpgrades", upgrades.popup, () => upgrades.popup.SetActive(false));
		// Both builders store the popups they create in fields of mc.
		BuildHelp(mc, ui);
		BuildOptions(mc, ui, "OptionsPopup", false);

		// Truck choice.
		InfoPanel info = Obj("TruckInfo", start).AddComponent<InfoPanel>();
		// Four stat bars, each with a label that starts at "0".
		info.power = Obj("PowerBar", info.gameObject); info.speed = Obj("SpeedBar", info.gameObject);
		info.weight = Obj("WeightBar", info.gameObject); info.handling = Obj("HandlingBar", info.gameObject);
		info.powerLabel = Label("Power", info.gameObject, "0"); info.speedLabel = Label("Speed", info.gameObject, "0");
		info.weightLabel = Label("Weight", info.gameObject, "0"); info.handlingLabel = Label("Handling", info.gameObject, "0");
		UIInfoButton infoButton = Obj("TruckInfoButton", start).AddComponent<UIInfoButton>();
		infoButton.infoPopup = info;
		// The info button works with the one truck shown in the scene and shows its stats in info.
		infoButton.oneTruckOnScene = true;
		CarSelection cars = Obj("CarSelection", start).AddComponent<CarSelection>();
		// CarSelection gets the same array object as the static trucks field.
		cars.trucks = trucks;
		cars.info = infoButton;
		cars.truckName = Label("TruckName", start);
		Button("NextTruck", start, cars.next);
		Button("PrevTruck", start, cars.prev);
		mc.trucksPanel = Obj("TrucksPanel", start);
		mc.trucksPanel.AddComponent<UIPanel>();
		// One showroom slot per truck, at x = 0, 900 and 1800.
		for (int t = 0; t < 3; t++) Obj("Showroom_" + (t + 1), mc.trucksPanel, true, t * 900);
		// The left arrow starts hidden and the right arrow visible.
		mc.truckLeftArrow = Button("TruckLeft", start, mc.prevTruck); mc.truckLeftArrow.SetActive(false);
		mc.truckRightArrow = Button("TruckRight", start, mc.nextTruck);

		VehiclePopup vp = Obj("VehiclePopup", ui, false).AddComponent<VehiclePopup>();
		vp.header = Label("Header", vp.gameObject);
		// The popup refers to the same truck2 and truck3 items that are in the store list.
		vp.truck2 = truck2; vp.truck3 = truck3;
		vp.buyOne = Obj("BuyOne", vp.gameObject); vp.buyBoth = Obj("BuyBoth", vp.gameObject);
		VehicleBuy single = vp.buyOne.AddComponent<VehicleBuy>();
		// SINGLE buys one truck. ALL also gets allTrucks, whose unlockOther holds both trucks.
		single.buyType = VehicleBuy.VehicleBuyType.SINGLE; single.carSelection = cars; single.popup = vp.gameObject;
		VehicleBuy both = vp.buyBoth.AddComponent<VehicleBuy>();
		both.buyType = VehicleBuy.VehicleBuyType.ALL; both.carSelection = cars; both.popup = vp.gameObject; both.allVehicles = allTrucks;
		Button("CloseVehicle", vp.gameObject, () => vp.gameObject.SetActive(false));
		cars.buyButton = Obj("BuyTruck", start);
		// The BuyTruck object opens the vehicle popup through ShowBuyVehicle.
		cars.buyButton.AddComponent<ShowBuyVehicle>().popup = vp.gameObject;

		// Mode choice.
		ModeSelection ms = Obj("ModeSelection", difficulty).AddComponent<ModeSelection>();
		// Mode selection slides up from y = -800 in tween group 0.
		Tween(ms.gameObject, 0, new Vector3(0, -800, 0), Vector3.zero);
		GameObject modePanel = Obj("Modes", ms.gameObject);
		modePanel.AddComponent<UIPanel>();
		ModePopup mp = Obj("ModePopup", ui, false).AddComponent<ModePopup>();
		mp.header = Label("Header", mp.gameObject);
		mp.allModes = modePacks;
		mp.buyOne = Obj("BuyOne", mp.gameObject); mp.buyBoth = Obj("BuyBoth", mp.gameObject);
		Button("CloseMode", mp.gameObject, () => mp.gameObject.SetActive(false));
		ModeElement[] elements = new ModeElement[3];
		string[] names = { "Normal", "Weather", "Exam" };
		for (int d = 0; d < 3; d++) {
			// The three mode cards sit at x = 0, 1500 and 3000 inside the Modes panel.
			ModeElement e = Obj("Mode" + names[d], modePanel, true, d * 1500).AddComponent<ModeElement>();
			// Each card holds one difficulty across all trucks, modes[0..2, d], and starts out
			// showing truck 1's mode.
			e.modes = new[] { modes[0, d], modes[1, d], modes[2, d] };
			e.mode = modes[0, d];
			e.header = Label("Header", e.gameObject);
			e.playButton = Obj("PlayMode", e.gameObject);
			e.unlockButton = Obj("UnlockMode", e.gameObject);
			// Five background objects per card, Background_0 to Background_4.
			e.backgrounds = new GameObject[5];
			for (int b = 0; b < 5; b++) e.backgrounds[b] = Obj("Background_" + b, e.gameObject);
			e.popup = mp.gameObject;
			elements[d] = e;
		}
		ModeBuy buyMode = mp.buyOne.AddComponent<ModeBuy>();
		buyMode.buyType = ModeBuy.ModeBuyType.SINGLE; buyMode.popup = mp.gameObject; buyMode.modes = elements;
		mp.buyAll = mp.buyBoth.AddComponent<ModeBuy>();
		// The single-buy button gets the cards only. The buy-all button also gets truck 1's pack,
		// while the popup holds all three packs.
		mp.buyAll.buyType = ModeBuy.ModeBuyType.ALL; mp.buyAll.popup = mp.gameObject; mp.buyAll.modes = elements; mp.buyAll.allModes = modePacks[0];
		Sprite on = Art("page_active"), off = Art("page_inactive");
		GameObject dots = Obj("ModePages", ms.gameObject);
		UI2DSprite[] pages = new UI2DSprite[3];
		for (int i = 0; i < 3; i++) {
			pages[i] = Sprite2D("ModePage_" + (i + 1), dots);
			pages[i].sprite2D = i == 0 ? on : off;
			UIPagePagination pp = pages[i].gameObject.AddComponent<UIPagePagination>();
			// Each page dot's value is the negative x of its card, for example the third dot (i =
			// 2) gives -3000 for the card at x = 3000. The first dot starts as the active sprite.
			pp.springPanel = modePanel; pp.value = -1500 * i; pp.active = on; pp.inactive = off;
		}
		foreach (SlideModes.directions dir in new[] { SlideModes.directions.LEFT, SlideModes.directions.RIGHT }) {
			SlideModes slide = Obj(dir == SlideModes.directions.LEFT ? "SlideLeft" : "SlideRight", ms.gameObject).AddComponent<SlideModes>();
			// The left and right sliders share the panel, the sprites and the page dots with the
			// pagination dots.
			slide.direction = dir; slide.springPanel = modePanel; slide.active = on; slide.inactive = off; slide.pages = pages;
		}
		GameObject play = Obj("Play", start);
		Play p = play.AddComponent<Play>();
		p.menu = menu; p.modes = elements;
		// The Play button shows the panel whose name matches "DifficultyPanel", so the string must
		// match the object created above.
		EventDelegate.Add(play.AddComponent<UIButton>().onClick, () => mc.Show("DifficultyPanel"));
		// The same Play object is also CarSelection's select button.
		cars.selectButton = play;

		// Level choice: on DifficultyPanel's screen, where the mode cards make way for it.
		LevelsSelection ls = Obj("LevelsSelection", difficulty, false).AddComponent<LevelsSelection>();
		// Level selection starts inactive inside DifficultyPanel, and mode selection holds a
		// reference to it.
		ms.levelsSelection = ls;
		// It uses the same group 0 tween from y = -800 as mode selection.
		Tween(ls.gameObject, 0, new Vector3(0, -800, 0), Vector3.zero);
		GameObject scroll = Obj("LevelsScroll", ls.gameObject);
		scroll.AddComponent<UIPanel>();
		ls.grid = Obj("LevelsGrid", scroll);
		ls.grid.AddComponent<UICenterOnChild>();
		UILevelPaggination lp = ls.grid.AddComponent<UILevelPaggination>();
		lp.active = on; lp.inactive = off;
		// One dot per level in a mode, all starting as the inactive sprite.
		lp.pages = new UI2DSprite[LevelsPerMode];
		GameObject levelDots = Obj("LevelPages", ls.gameObject);
		for (int i = 0; i < LevelsPerMode; i++) { lp.pages[i] = Sprite2D("Level_" + (i + 1), levelDots); lp.pages[i].sprite2D = off; }
		// The inactive template holds a Number label, a Lock and three stars, Star1 to Star3.
		ls.levelTemplate = Obj("LevelTemplate", ls.gameObject, false);
		Label("Number", ls.levelTemplate);
		Obj("Lock", ls.levelTemplate);
		for (int i = 1; i <= 3; i++) Obj("Star" + i, ls.levelTemplate);
		StarSlider slider = Obj("StarSlider", ls.gameObject).AddComponent<StarSlider>();
		slider.fromValue = Label("From", slider.gameObject); slider.toValue = Label("To", slider.gameObject);
		// The slider background is 300 wide; the Full sprite keeps its default width.
		slider.bgSlider = Sprite2D("Background", slider.gameObject); slider.bgSlider.width = 300;
		slider.fullSlider = Sprite2D("Full", slider.gameObject);
		ls.starSlider = slider;
		StarCount count = Obj("StarCount", ls.gameObject).AddComponent<StarCount>();
		count.from = Label("From", count.gameObject); count.to = Label("To", count.gameObject);
		ls.starCount = count;

		// Rate, showroom camera, decorations, ads, Escape.
		BuildRate(ui);
		// The menu camera is tagged MainCamera and follows the "Showroom" transform.
		Transform showroom = Obj("Showroom").transform;
		MenuCamera cam = Obj("MenuCamera").AddComponent<MenuCamera>();
		cam.gameObject.AddComponent<Camera>().tag = "MainCamera";
		cam.target = showroom;
		BuildBezier();
		BuildInterstitialPopup(ui);
		GameObject bannerGo = Obj("Banner", ui);
		bannerGo.AddComponent<UI2DSprite>();
		// The banner uses position 0, which matches the index of the only banner asset.
		bannerGo.AddComponent<MGBanner>().position = 0;
		Obj("BackButton").AddComponent<BackButton>();
	}

	static void BuildHelp(MenuController mc, GameObject ui) {
		// The help popup starts inactive. Its scroll panel is also kept in mc.
		mc.helpPopup = Obj("HelpPopup", ui, false);
		mc.helpPanel = Obj("HelpScroll", mc.helpPopup);
		mc.helpPanel.AddComponent<UIPanel>();
		GameObject grid = Obj("HelpGrid", mc.helpPanel);
		// Five help pages at x = 0, 1500, 3000, 4500 and 6000.
		for (int i = 0; i < 5; i++) Label("Screen_" + (i + 1), grid, "Help page " + (i + 1)).transform.localPosition = new Vector3(1500 * i, 0, 0);
		mc.centerComp = grid.AddComponent<UICenterOnChild>();
		// Centring on a page calls mc.onFinish when it finishes; the arrows step pages through mc.
		mc.centerComp.onFinished = mc.onFinish;
		mc.helpLeftArrow = Button("HelpLeft", mc.helpPopup, mc.prevHelp);
		mc.helpRightArrow = Button("HelpRight", mc.helpPopup, mc.nextHelp);
	}

	/// <summary>Music, sound and sensitivity bars, the gear-shift switch and the control schemes.</summary>
	static void BuildOptions(MenuController mc, GameObject parent, string name, bool inGame) {
		// The popup always starts inactive under parent.
		GameObject popup = Obj(name, parent, false);
		// In the game there is no MenuController, so no close button is made and no field keeps
		// the popup.
		if (mc != null) { mc.optionsPopup = popup; Button("CloseOptions", popup, mc.closeOptions); }
		// The game shows only sensitivity; the menu also shows music and sound.
		SettingsScroll.ScrollType[] types = inGame ? new[] { SettingsScroll.ScrollType.SENSIVITY }
			: new[] { SettingsScroll.ScrollType.MUSIC, SettingsScroll.ScrollType.SOUND, SettingsScroll.ScrollType.SENSIVITY };
		foreach (SettingsScroll.ScrollType type in types) {
			// The object name is the enum name followed by "Scroll", for example "MUSICScroll".
			GameObject bar = Obj(type + "Scroll", popup);
			bar.AddComponent<UIScrollBar>();
			SettingsScroll s = bar.AddComponent<SettingsScroll>();
			s.type = type;
			s.foreground = Sprite2D("Foreground", bar);
		}
		ChangeGearShift gear = Obj("GearSwitch", popup).AddComponent<ChangeGearShift>();
		gear.changeType = ChangeGearShift.SwitchType.CLICK;
		gear.easy = Label("GearEasy", gear.gameObject, "Automatic").gameObject;
		gear.pro = Label("GearPro", gear.gameObject, "Manual").gameObject;
		GameObject schemes = Obj("ControlSchemes", popup);
		schemes.AddComponent<UIPanel>();
		string[] schemeNames = { "Left", "Right", "Wheel", "Tilt" };
		// The scheme labels sit at x = 0, 300, 600 and 900, in the same Left, Right, Wheel, Tilt
		// order as Controllers.controllersUI in the game.
		for (int i = 0; i < 4; i++) Label("Scheme" + schemeNames[i], schemes, schemeNames[i]).transform.localPosition = new Vector3(300 * i, 0, 0);
		foreach (ControlsPanel.ButtonType type in new[] { ControlsPanel.ButtonType.PREV, ControlsPanel.ButtonType.NEXT }) {
			ControlsPanel cp = Obj("Controls" + (type == ControlsPanel.ButtonType.PREV ? "Prev" : "Next"), popup).AddComponent<ControlsPanel>();
			// The PREV and NEXT controls both slide the same schemes panel.
			cp.buttonType = type; cp.controlPanel = schemes; cp.slidingEnabled = true;
		}
	}

	static void BuildRate(GameObject ui) {
		// Rate holds its popup, which starts inactive, and the two popup buttons call the popup's
		// own methods.
		Rate rate = Obj("Rate", ui).AddComponent<Rate>();
		rate.ratePopup = Obj("RatePopup", ui, false).AddComponent<RatePopup>();
		Label("RateText", rate.ratePopup.gameObject, "Do you like the game? Rate it!");
		rate.ratePopup.storeLink = "market://details";
		Button("RateNow", rate.ratePopup.gameObject, rate.ratePopup.RateNow);
		Button("RateLater", rate.ratePopup.gameObject, rate.ratePopup.RateLater);
	}

	static void BuildInterstitialPopup(GameObject ui) {
		// The image object carries both the sprite and the MGInterstitialItem, and the close
		// button calls ip.Close.
		MGInterstitialPopup ip = Obj("MGInterstitialPopup", ui).AddComponent<MGInterstitialPopup>();
		ip.popup = Obj("InterstitialPopup", ip.gameObject, false);
		GameObject image = Obj("InterstitialImage", ip.popup);
		ip.texture = image.AddComponent<UI2DSprite>();
		ip.item = image.AddComponent<MGInterstitialItem>();
		Button("CloseInterstitial", ip.popup, ip.Close);
	}

	/// <summary>The menu decoration: three spheres on a looping path of four waypoints.</summary>
	static void BuildBezier() {
		// Four waypoints on a 10 by 10 square, each with an In and an Out handle.
		GameObject curve = Obj("BezierCurve");
		curve.AddComponent<BezierCurveManager>();
		Vector3[] points = { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) };
		for (int i = 0; i < points.Length; i++) {
			GameObject wp = Obj("Waypoint_" + (i + 1), curve);
			wp.transform.localPosition = points[i];
			wp.AddComponent<BezierWaypoint>();
			// The handle direction runs from the previous waypoint to the next one, wrapping
			// modulo 4 so the loop closes. For waypoint 1 at the origin it is (10,0,0) - (0,0,10)
			// = (10,0,-10), so the In handle sits at (-2.5,0,2.5) and the Out handle at
			// (2.5,0,-2.5).
			Vector3 along = points[(i + 1) % 4] - points[(i + 3) % 4];
			foreach (BezierControlPointSide side in new[] { BezierControlPointSide.In, BezierControlPointSide.Out }) {
				GameObject h = Obj("Handle" + side, wp);
				h.transform.localPosition = along * (side == BezierControlPointSide.In ? -0.25f : 0.25f);
				h.AddComponent<BezierControlPoint>().side = side;
			}
		}
		Obj("Sphere").AddComponent<Sphere>();
		// FastSphere gets TimeAhead = 1 and SphereDistance gets DistanceAhead = 2.
		Obj("FastSphere").AddComponent<FastSphere>().TimeAhead = 1;
		SphereDistance sd = Obj("SphereDistance").AddComponent<SphereDistance>();
		sd.DistanceAhead = 2;
	}

	// ---- Game ----
	static void BuildGame() {
		// An empty object named "Truck" is created, and the camera, tagged MainCamera, gets the
		// CameraFollow that the GameController uses.
		GameController gc = Obj("GameController").AddComponent<GameController>();
		Obj("Truck");
		GameObject camera = Obj("Main Camera");
		camera.AddComponent<Camera>().tag = "MainCamera";
		gc.cameraFollow = camera.AddComponent<CameraFollow>();
		// Rain starts inactive, and the skip item is the same one that is in the store.
		gc.rain = Obj("Rain", null, false);
		gc.skipInapp = skip;
		Obj("Levels").AddComponent<Levels>();
		GameObject ui = Obj("UI");

		// Each control scheme starts inactive under "Controlls".
		Controllers ctrl = Obj("Controlls", ui).AddComponent<Controllers>();
		string[] schemes = { "LeftControls", "RightControls", "WheelControls", "TiltControls" };
		ctrl.controllersUI = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			GameObject s = Obj(schemes[i], ctrl.gameObject, false);
			// Throttle and brake are held controls: pressing sets and releasing unsets.
			Hold("Throttle", s, ctrl.setThrottle, ctrl.unsetThrottle);
			Hold("Brake", s, ctrl.setHandBrake, ctrl.unsetHandBrake);
			// The Tilt scheme (i = 3) has no steering buttons.
			if (i != 3) {
				Hold("SteerLeft", s, ctrl.setSteerLeft, ctrl.unsetSteerLeft);
				Hold("SteerRight", s, ctrl.setSteerRight, ctrl.unsetSteerRight);
			}
			// Index order follows the options' scheme labels: Left, Right, Wheel, Tilt.
			ctrl.controllersUI[i] = s;
		}
		// The gear shift starts inactive with a "Handle" child.
		GearShift gear = Obj("GearShift", ctrl.gameObject, false).AddComponent<GearShift>();
		gear.handle = Obj("Handle", gear.gameObject);
		ctrl.gearShift = gear.gameObject;

		GameUIController gui = Obj("GameUIController", ui).AddComponent<GameUIController>();
		GameObject g = gui.gameObject;
		Button("Pause", g, gui.ShowPause);
		gui.uiTimer = Label("Timer", g).gameObject.AddComponent<UITimer>();
		// The timer's label is the UILabel on its own object.
		gui.uiTimer.label = gui.uiTimer.GetComponent<UILabel>();
		UI2DSprite[] starSprites = new UI2DSprite[3];
		// The HUD stars get hide times of 0, 15 and 30 for stars 1 to 3.
		int[] hide = { 0, 15, 30 };
		for (int i = 0; i < 3; i++) {
			starSprites[i] = Sprite2D("GameStar" + (i + 1), g);
			starSprites[i].gameObject.AddComponent<GameStar>().hideTime = hide[i];
		}
		Label("FPS", g).gameObject.AddComponent<HUDFPS>();
		gui.orientations = new UICameraOrientation[2];
		string[] views = { "Bottom", "Top" };
		for (int i = 0; i < 2; i++) {
			// Bottom and Top each get an orientation with its own view object.
			gui.orientations[i] = Obj(views[i], g).AddComponent<UICameraOrientation>();
			gui.orientations[i].view = Obj(views[i] + "View", g);
		}

		// The end panel starts inactive; its buttons call gc through lambdas.
		EndPanel end = Obj("EndPanel", g, false).AddComponent<EndPanel>();
		GameObject e = end.gameObject;
		gui.endPanel = e;
		end.nextButton = Button("Next", e, () => gc.nextLevel());
		end.skipButton = Button("EndSkip", e, () => gc.skipLevel());
		Button("EndRestart", e, () => gc.restartGame());
		Button("EndMenu", e, () => Application.LoadLevel("PreMenu"));
		end.highscore = Label("Highscore", e, "New highscore!").gameObject;
		Results(end);
		// The HUD star sprites are also the end panel's active stars, so both refer to the same
		// objects.
		end.activeStars = starSprites;
		Label("CompletedLevel", e).gameObject.AddComponent<CompletedLevel>().prefix = "Level ";

		// The two loss panels each get their own EndPanel, results view and buttons.
		gui.lostTimePanel = LostPanel("LostTimePanel", "Time", g, gc, "Time is up");
		gui.lostCollisionPanel = LostPanel("LostCollisionPanel", "Crash", g, gc, "You crashed");

		gui.pausePanel = Obj("PausePanel", g, false);
		Button("Resume", gui.pausePanel, gui.HidePause);
		// Restarting from pause hides the pause panel first, then restarts.
		Button("PauseRestart", gui.pausePanel, () => { gui.pausePanel.SetActive(false); gc.restartGame(); });
		Button("PauseMenu", gui.pausePanel, () => Application.LoadLevel("PreMenu"));
		Button("PauseRate", gui.pausePanel, gui.showRate);
		Button("PauseScore", gui.pausePanel, gui.showScore);
		Button("PauseShare", gui.pausePanel, gc.shareScore);
		// The in-game options are built under the pause panel without a controller. They are then
		// found by the same name and switched on, so the two strings must match.
		BuildOptions(null, gui.pausePanel, "PauseSettings", true);
		gui.pausePanel.transform.Find("PauseSettings").gameObject.SetActive(true);
		gui.settingsPanel = Obj("SettingsPanel", g, false);
		gui.infoPanel = Obj("InfoPanel", g, false);
		gui.confirmPanel = Obj("ConfirmPanel", g, false);
		// These four panels start inactive and are only stored on the UI controller.
		gui.attachTrailer = Obj("AttachTrailer", g, false);

		AchievementsUnlocked au = Obj("AchievementsUnlocked", g).AddComponent<AchievementsUnlocked>();
		au.popup = Obj("AchievementPopup", au.gameObject);
		au.label = Label("AchievementText", au.popup);
		au.newTank = Label("NewTruck", au.popup);
		au.newMode = Label("NewMode", au.popup);
		// The popup's close button calls the component's own ClosePopup.
		Button("CloseAchievement", au.popup, au.ClosePopup);
		gui.achievementUnlocked = au;

		GameIcons icons = Obj("GameIcons", ui).AddComponent<GameIcons>();
		icons.topLabel = Label("TopLabel", icons.gameObject);
		ClockFill clock = Obj("Clock", icons.gameObject, false).AddComponent<ClockFill>();
		clock.fill = Sprite2D("Fill", clock.gameObject);
		clock.top = Obj("ClockTop", icons.gameObject, false);
		icons.timer = clock;
		// Each mission and midpoint field gets a one-record array whose icon starts hidden, with
		// the text for trucks 1, 2 and 3.
		icons.ambulanceMission = Icons(icons.gameObject, "Mission1", "Truck 1: deliver the load to the loading bay");
		icons.ambulanceMidpoint = Icons(icons.gameObject, "Midpoint1", "Halfway: now back into the bay");
		icons.firecarMission = Icons(icons.gameObject, "Mission2", "Truck 2: deliver the load to the warehouse");
		icons.firecarMidpoint = Icons(icons.gameObject, "Midpoint2", "Halfway: the warehouse is ahead");
		icons.policeMission = Icons(icons.gameObject, "Mission3", "Truck 3: deliver the load to the port");
		icons.policeMidpoint = Icons(icons.gameObject, "Midpoint3", "Halfway: the port is ahead");
		// Parking is a single record, not an array.
		icons.parking = new IconRecord { icon = Obj("ParkingIcon", icons.gameObject, false), text = "parking" };

		Tutorials tut = Obj("Tutorials", ui).AddComponent<Tutorials>();
		tut.popup = Obj("TutorialPopup", tut.gameObject, false);
		Label("TutorialText", tut.popup, "Press the throttle to start. Drive through the checkpoints in order and park in the bay.");
		// The tutorial popup starts hidden and its close button only deactivates it.
		Button("CloseTutorial", tut.popup, () => tut.popup.SetActive(false));

		// Rate and the interstitial popup are built the same way as in the menu.
		BuildRate(ui);
		BuildInterstitialPopup(ui);
		Obj("BackButton").AddComponent<BackButton>();
	}

	static IconRecord[] Icons(GameObject parent, string name, string text) {
		// Wraps one hidden icon and its text in a one-element array.
		return new[] { new IconRecord { icon = Obj(name + "Icon", parent, false), text = text } };
	}

	/// <summary>The results view that EndPanel fills on a win or a loss.</summary>
	static void Results(EndPanel end) {
		// Every object is created active under the EndPanel's own object.
		GameObject e = end.gameObject;
		end.lostBackground = Obj("LostBackground", e);
		end.winBackground = Obj("WinBackground", e);
		end.vehicleName = Label("VehicleName", e);
		end.time = Label("Time", e);
		end.score = Label("Score", e);
		end.stars = new GameObject[3];
		// Three star objects, Star1 to Star3.
		for (int i = 0; i < 3; i++) end.stars[i] = Obj("Star" + (i + 1), e);
	}

	/// <summary>A lost panel: its own results view (EndPanel's loss branch), restart, skip, menu and the mode purchase.</summary>
	static GameObject LostPanel(string name, string prefix, GameObject parent, GameController gc, string text) {
		// The panel starts inactive and carries its own EndPanel, which is separate from the one
		// the win panel uses.
		GameObject panel = Obj(name, parent, false);
		EndPanel results = panel.AddComponent<EndPanel>();
		Results(results);
		Label(prefix + "Text", panel, text);
		Button(prefix + "Restart", panel, () => gc.restartGame());
		// Of the buttons, only Skip is stored on the EndPanel; Restart and Menu are plain buttons.
		results.skipButton = Button(prefix + "Skip", panel, () => gc.skipLevel());
		Button(prefix + "Menu", panel, () => Application.LoadLevel("PreMenu"));
		GameObject container = Obj(prefix + "BuyMode", panel);
		BuyGameMode buy = Obj(prefix + "BuyModeButton", container).AddComponent<BuyGameMode>();
		// This reads the current mode from ScreenController while the scene is being built, so
		// that instance must already exist. The button keeps the mode chosen at that moment as its
		// Inapp.
		buy.inapp = ScreenController.getInstance().currentMode;
		buy.buttonContainer = container;
		buy.lostContainer = panel;
		return panel;
	}
}
