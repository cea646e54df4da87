/*
 * Checks game start-up with and without a reachable ad server, along with ad placement rules,
 * analytics events, scene loaders, the rate popup, menu camera movement and editor asset creation.
 * A local HTTP server built by AdServer serves placements.xml and banners.xml from a folder, and
 * every request it handles goes into serverOutput. Tests record the log length first and then read
 * only what was added after it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>Start-up, loaders, ads, analytics, rate and camera, editor menu.</summary>
public class StartTests
{
	/// <summary>
	/// Shared by every test in the class and started on first use, so later tests reuse the same
	/// listener and log.
	/// </summary>
	static HttpListener server;
	/// <summary>
	/// Every server in the class writes here, including the one-off incomplete server.
	/// </summary>
	static StringWriter serverOutput = new StringWriter();

	/// <summary>The ad-server stand-in on a free port of this machine.</summary>
	static string Server() {
		// Serves the files copied next to the test binaries.
		if (server == null) server = Listen(AppContext.BaseDirectory);
		return Url(server);
	}

	static HttpListener Listen(string folder) {
		// Binding port 0 lets the system choose a free port; the probe is stopped so AdServer can
		// bind that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return AdServer.Start(port, folder, serverOutput);
	}

	static string Url(HttpListener listener) { return "http://127.0.0.1:" + listener.Prefixes.First().Split(':')[2].TrimEnd('/'); }

	/// <summary>
	/// The log is read under a lock on the writer; from is a character offset taken earlier from
	/// its Length.
	/// </summary>
	static string ServerLog(int from = 0) { lock (serverOutput) return serverOutput.ToString().Substring(from); }

	[Fact]
	public void StartUpOfflineReachesMenuWithEveryPartStarted() {
		// Start-up stops before the menu so the loading bar can be watched one frame at a time.
		GameRun.Start(toMenu: false);
		UIPanel bar = GameRun.Find("Bar").GetComponent<UIPanel>();
		Host.Step();
		// The bar's clip width starts at 0 and has grown by the next frame.
		Assert.Equal(0, bar.baseClipRegion.z);
		Host.Step();
		Assert.InRange(bar.baseClipRegion.z, 1, 400);
		Host.Run(2);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(8, MGAdsManager.getInstance().activeNetworks.Count);
		Assert.NotNull(GameObject.Find("PaymentSystem"));
		Assert.True(GameRun.Logged("Billing: query inventory access,truck2"));
		Assert.True(GameRun.Logged("event=INIT"));
		Assert.True(GameRun.Logged("AudioSource plays menu_music"));
		Assert.Null(GameObject.Find("Loader"));
		Assert.NotNull(GameObject.Find("MenuController").GetComponent<PushNotificationsAndroid>());
		Assert.True(GameRun.Logged("Facebook: init"));
		// With no server, the menu placement has no sockets, so no menu ad can show.
		Assert.Empty(MGAdsManager.getInstance().activePlacements["menu"].sockets);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StartUpLoadsThePlacementRulesAndSendsTheInitEvent() {
		GameRun.Start(Server());
		MGAdsPlacementObject menu = MGAdsManager.getInstance().activePlacements["menu"];
		// These values come from the server's placement rules: interval 2, and one socket trying
		// three networks in that order.
		Assert.Equal(2, menu.interval);
		Assert.Single(menu.sockets);
		Assert.Equal(new[] { "Chartboost", "Applovin", "Jalnovio" }, menu.sockets[0].GetNetworksList().Select(n => n.name));
		Assert.Equal(2, MGAdsManager.getInstance().activePlacements["gamewin"].sockets.Length);
		Assert.Contains("event=INIT", ServerLog());
		// The interstitial of position 1 was replaced by the server's app 4.
		Assert.Equal(4, MGJalnovioInterstitial.GetInterstitial(1).AppId);
		// A cache request reaches the placement's networks: AdMob loads a new ad.
		int loads = Host.LogLines.Count(l => l == "AdMob: load ADMOB_UNIT_ID");
		// Caching a placement asks its networks to load, adding exactly one load line.
		MGAdsManager.getInstance().CacheAd("gamepause");
		Assert.Equal(loads + 1, Host.LogLines.Count(l => l == "AdMob: load ADMOB_UNIT_ID"));
		Assert.True(MGAdsManager.getInstance().isCached("gamepause"));
		// AdMob's failure comes after the menu ad was displayed.
		GameRun.Run("wait 0.1");
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StartUpReachesMenuWhenAPlacementOrBannerMissesAValue() {
		// A unique temp folder keeps this altered copy apart from the shared server's files.
		string folder = Path.Combine(Path.GetTempPath(), "truck-server-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		// Removes the gamepause skip attribute and makes a banner timestamp non-numeric; start-up
		// must still reach the menu and keep the other placements.
		File.WriteAllText(Path.Combine(folder, "placements.xml"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "placements.xml"))
			.Replace("name=\"gamepause\" interval=\"1\" skip=\"0\"", "name=\"gamepause\" interval=\"1\""));
		File.WriteAllText(Path.Combine(folder, "banners.xml"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "banners.xml"))
			.Replace("timestamp=\"1700000300\"", "timestamp=\"soon\""));
		HttpListener incomplete = Listen(folder);
		// This server is stopped even if start-up throws, so its port is freed.
		try { GameRun.Start(Url(incomplete)); } finally { incomplete.Stop(); }
		Assert.Equal(2, MGAdsManager.getInstance().activePlacements["menu"].interval);
	}

	[Fact]
	public void MenuAdWalksThroughFailingNetworksToJalnovioAndReportsItsClick() {
		GameRun.Start(Server());
		// The earlier networks fail in turn until Jalnovio shows its popup.
		Assert.True(GameRun.Logged("SHOW CHARTBOOST") && GameRun.Logged("SHOW APPLOVIN") && GameRun.Logged("SHOW Jalnovio"));
		Assert.True(GameRun.Active("InterstitialPopup"));
		GameRun.Run("click InterstitialImage", "wait 0.2");
		Assert.True(GameRun.Logged("OpenURL: https://store.example/app/"));
		Assert.Contains("type=inter", ServerLog());
		GameRun.Run("click CloseInterstitial");
		Assert.False(GameRun.Active("InterstitialPopup"));
		// Interval 2: the next request only counts, the one after shows again.
		MGAdsManager.getInstance().ShowAd("menu");
		GameRun.Run("wait 0.5");
		Assert.False(GameRun.Active("InterstitialPopup"));
		MGAdsManager.getInstance().ShowAd("menu");
		GameRun.Run("wait 0.5");
		Assert.True(GameRun.Active("InterstitialPopup"));
	}

	[Fact]
	public void AnalyticsEventsReachTheServerWithTheDeviceId() {
		GameRun.Start(Server());
		int from = ServerLog().Length;
		GameRun.Run("click Banner", "wait 0.2");
		Assert.True(GameRun.Logged("OpenURL: https://store.example/app/3"));
		string[] lines = ServerLog(from).Split('\n');
		// Single also checks that the banner click is reported exactly once.
		string adClick = lines.Single(l => l.Contains("event=ADCLICK"));
		Assert.Contains("app_id=3", adClick);
		Assert.Contains("UID=" + SystemInfo.deviceUniqueIdentifier, adClick);
		Assert.Contains(lines, l => l.StartsWith("click ") && l.Contains("type=banner"));
		from = ServerLog().Length;
		MGAnalytics.getInstance().LogEvent(MGAnalytics.EVENTTYPE.PURCHASE);
		Assert.Contains("event=PURCHASE", ServerLog(from));
		// The loader delays before the next scene, so the wait must cover it for the screen event
		// to be logged.
		GameRun.Run("load PreMenu", "wait 1.2");
		Assert.True(GameRun.Logged("GoogleAnalytics: screen PreMenu"));
	}

	[Fact]
	public void LoadersWaitASecondAtNormalSpeedThenLoadTheirScene() {
		GameRun.Start();
		// With the clock held, the loaders still move on after about a second, so they count time
		// that timeScale does not scale.
		Time.timeScale = 0;
		GameRun.Run("load PreMenu", "wait 0.8");
		Assert.Equal("PreMenu", Application.loadedLevelName);
		GameRun.Run("wait 0.4");
		Assert.Equal("Menu", Application.loadedLevelName);
		GameRun.Run("load PreGame", "wait 0.8");
		Assert.Equal("PreGame", Application.loadedLevelName);
		GameRun.Run("wait 0.4");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void RatePopupOpensTheStorePageAndPlayStopsTheMenuCamera() {
		GameRun.Start();
		GameRun.Run("call MenuController showRate");
		Assert.True(GameRun.Active("RatePopup"));
		GameRun.Run("click RateNow");
		Assert.True(GameRun.Logged("OpenURL: market://details"));
		Assert.False(GameRun.Active("RatePopup"));
		Transform cam = GameObject.Find("MenuCamera").transform;
		Vector3 before = cam.position;
		GameRun.Run("wait 0.5");
		Assert.NotEqual(before, cam.position);
		// Play stops the menu camera, and returning from Help starts it moving again.
		GameRun.Run("click Play");
		before = cam.position;
		GameRun.Run("wait 0.5");
		Assert.Equal(before, cam.position);
		GameRun.Run("click Help", "click HelpBack", "wait 0.5");
		Assert.NotEqual(before, cam.position);
	}

	[Fact]
	public void EditorMenuWritesANewAssetOfEachType() {
		GameRun.Start();
		GameRun.Run("menu Assets/Create/AdsSocket", "menu Assets/Create/AdsPlacement");
		string assets = Path.Combine(UnityEditor.AssetDatabase.ProjectPath, "Assets");
		// A new socket asset starts with weight 100.
		Assert.Contains("weight: 100", File.ReadAllText(Path.Combine(assets, "New MGAdsSocket.asset")));
		Assert.True(File.Exists(Path.Combine(assets, "New MGAdsPlacementObject.asset")));
	}
}
