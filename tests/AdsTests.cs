/*
 * Drives MGAdsManager through test networks that always display or always fail, and checks which
 * requests reach a network and how a failure is passed along a socket's network list. Networks
 * restarts the game through GameRun.Start before it registers anything, so each test calls it
 * before Placement. Placement builds a placement from nested name arrays, saves it and passes it
 * to the manager's Init. The third test relies on the networks GameRun.Start sets up itself and on
 * their later-frame failures. The last two tests write socket, banner and interstitial data to
 * disk and read it back.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>MGAdsManager's rules, the networks, the banner and interstitial updates, the socket and cache files.</summary>
public class AdsTests
{
	/// <summary>A network of the test's own: it records each show and answers as told.</summary>
	class Network : MGAdsNetwork
	{
		public readonly string name;
		public bool displays;
		public int shown;
		public Network(string name, bool displays) { this.name = name; this.displays = displays; }
		public override string GetName() { return name; }
		/// <summary>
		/// Counts every call, then reports back to the manager at once: AdDisplayed when displays
		/// is set, otherwise AdError. The chain test shows that AdError makes the manager ask the
		/// socket's next network before ShowAd returns.
		/// </summary>
		public override void ShowAd(MGAdsPlacementObject placement) {
			shown++;
			if (displays) MGAdsManager.getInstance().AdDisplayed(placement.name, this);
			else MGAdsManager.getInstance().AdError(placement.name, this);
		}
		public override void CacheAd(MGAdsPlacementObject placement) { }
		/// <summary>
		/// A network that displays also reports a cached ad, so a placement whose chain reaches it
		/// counts as cached.
		/// </summary>
		public override bool isCached(MGAdsPlacementObject placement) { return displays; }
	}

	/// <summary>
	/// Each inner array becomes one socket at its index, with its networks in the given order, so a
	/// call with no arrays makes a placement without sockets.
	/// </summary>
	static MGAdsPlacementObject Placement(string name, int interval, int skip, params string[][] sockets) {
		MGAdsPlacementObject p = ScriptableObject.CreateInstance<MGAdsPlacementObject>();
		p.name = name; p.interval = interval; p.skip = skip;
		for (int s = 0; s < sockets.Length; s++) {
			MGAdsSocket socket = new MGAdsSocket();
			socket.position = s;
			for (int n = 0; n < sockets[s].Length; n++) socket.AddNetwork(n, MGAdsNetworkObject.GetNetwork(sockets[s][n]));
			p.AddSocket(s, socket);
		}
		p.Save();
		// A placement saved without sockets may leave the array null; the empty array lets ShowAd
		// reach its "has no sockets" log for such a placement.
		if (p.sockets == null) p.sockets = new MGAdsSocket[0];
		MGAdsManager.getInstance().Init(new[] { p });
		return p;
	}

	/// <summary>
	/// Chartboost displays as the caller says, Applovin always fails and Heyzap always displays;
	/// the earlier active networks are cleared first.
	/// </summary>
	static Dictionary<string, Network> Networks(bool displaysFirst) {
		GameRun.Start();
		MGAdsManager.getInstance().activeNetworks.Clear();
		Dictionary<string, Network> nets = new Dictionary<string, Network> {
			{ "Chartboost", new Network("Chartboost", displaysFirst) }, { "Applovin", new Network("Applovin", false) }, { "Heyzap", new Network("Heyzap", true) } };
		foreach (Network n in nets.Values) MGAdsManager.getInstance().AddNetwork(n);
		return nets;
	}

	[Fact]
	public void IntervalAndSkipDecideWhichRequestsShow() {
		Dictionary<string, Network> nets = Networks(true);
		Placement("every2", 2, 0, new[] { "Chartboost" });
		for (int i = 0; i < 5; i++) MGAdsManager.getInstance().ShowAd("every2");
		// With interval 2, three of five requests are expected to reach the network, counting the
		// first.
		Assert.Equal(3, nets["Chartboost"].shown);

		Placement("skip2", 1, 2, new[] { "Heyzap" });
		for (int i = 0; i < 4; i++) MGAdsManager.getInstance().ShowAd("skip2");
		// Skip 2 holds back two of the four requests, so two are shown, while the stored skip
		// counter still counts all four.
		Assert.Equal(2, nets["Heyzap"].shown);
		Assert.Equal(4, PlayerPrefs.GetInt("placement_skip2_skip"));

		Placement("off", 0, 0, new[] { "Heyzap" });
		Placement("empty", 1, 0);
		MGAdsManager.getInstance().ShowAd("off");
		MGAdsManager.getInstance().ShowAd("empty");
		MGAdsManager.getInstance().ShowAd("unknown");
		// Interval 0 turns a placement off, a placement with no sockets only logs, and an unknown
		// name is ignored, so Heyzap stays at 2 and no ad is left marked as showing.
		Assert.Equal(2, nets["Heyzap"].shown);
		Assert.True(GameRun.Logged("Placement: empty has no sockets"));
		Assert.False(MGAdsManager.getInstance().isShowingAd);
	}

	[Fact]
	public void AFailedNetworkHandsOnToTheNextAndTheLastFailureEndsTheRequest() {
		Dictionary<string, Network> nets = Networks(false);
		MGAdsPlacementObject p = Placement("chain", 1, 0, new[] { "Chartboost", "Applovin", "Heyzap" });
		MGAdsManager.getInstance().ShowAd("chain");
		Assert.Equal(1, nets["Chartboost"].shown);
		Assert.Equal(1, nets["Applovin"].shown);
		Assert.Equal(1, nets["Heyzap"].shown);
		// Chartboost and Applovin both fail, so Heyzap, third in the socket, displays; the request
		// counts once in the placement's interval tally.
		Assert.Equal(1, MGAdsManager.getInstance().placementIntervals[p]);
		// Cached because Heyzap, the network the chain reached, reports a cached ad.
		Assert.True(MGAdsManager.getInstance().isCached("chain"));

		Placement("dead", 1, 0, new[] { "Chartboost", "Applovin" });
		MGAdsManager.getInstance().ShowAd("dead");
		// With every network in the chain failing, the request ends with the NO ADS log, clears
		// isShowingAd and leaves the placement uncached.
		Assert.True(GameRun.Logged("NO ADS FOR placement: dead"));
		Assert.False(MGAdsManager.getInstance().isShowingAd);
		Assert.False(MGAdsManager.getInstance().isCached("dead"));

		// A full first socket by weight takes every request; the last socket is the default.
		Placement("weights", 1, 0, new[] { "Applovin" }, new[] { "Heyzap" });
		MGAdsManager.getInstance().ShowAd("weights");
		// Applovin's count includes its failures in chain and dead. It fails again here while
		// Heyzap stays at 1, so a failure in the chosen socket does not fall through to the next
		// socket.
		Assert.Equal(3, nets["Applovin"].shown);
		Assert.Equal(1, nets["Heyzap"].shown);
		MGAdsPlacementObject last = Placement("lastsocket", 1, 0, new[] { "Applovin" }, new[] { "Heyzap" });
		// Setting the first socket's weight to 0 after Init still sends the request to the last
		// socket, and so to Heyzap.
		last.sockets[0].weight = 0;
		MGAdsManager.getInstance().ShowAd("lastsocket");
		Assert.Equal(2, nets["Heyzap"].shown);

		// A network the manager doesn't have counts as failed.
		Placement("unregistered", 1, 0, new[] { "Upsight", "Heyzap" });
		MGAdsManager.getInstance().ShowAd("unregistered");
		// Upsight is not among the three registered networks, so it is passed over as a failure
		// and Heyzap takes the request.
		Assert.Equal(3, nets["Heyzap"].shown);
		Assert.False(MGAdsManager.getInstance().isShowingAd);

		// Escape in Menu goes to AfterMenu once the menulast ad is cached.
		MGAdsManager.getInstance().activePlacements.Remove("menulast");
		Placement("menulast", 1, 0, new[] { "Heyzap" });
		GameRun.Run("key Escape", "wait 0.1");
		Assert.Equal("AfterMenu", Application.loadedLevelName);
		// The menu test without this setup quits on Escape instead.
		Assert.False(Host.QuitRequested);
	}

	[Fact]
	public void EachSdkNetworkAnswersItsFailureOnALaterFrameAndTheNextOneIsAsked() {
		GameRun.Start("http://127.0.0.1:9");
		// Each SDK network answers with a failure on a later frame, so within half a second the
		// request walks all eight networks in order and ends at Jalnovio, which opens the
		// InterstitialPopup.
		MGAdsPlacementObject p = Placement("all", 1, 0, new[] { "Heyzap", "UnityAds", "Upsight", "Adcolony", "Admob", "Applovin", "Chartboost", "Jalnovio" });
		// The app id is given as a string and is expected to come out as AppId 2 on the shown
		// interstitial item.
		p.jalnovioDisplayAppId = "2";
		MGAdsManager.getInstance().ShowAd("all");
		GameRun.Run("wait 0.5");
		foreach (string n in new[] { "SHOW HEYZAP", "SHOW UNITYADS", "SHOW UPSIGHT", "SHOW ADCOLONY", "SHOW ADMOB", "SHOW APPLOVIN", "SHOW CHARTBOOST", "SHOW Jalnovio" })
			Assert.True(GameRun.Logged(n), n);
		Assert.True(GameRun.Active("InterstitialPopup"));
		Assert.Equal(2, GameRun.Find("InterstitialImage").GetComponent<MGInterstitialItem>().data.AppId);
		// isShowingAd is already false while the Jalnovio popup is still open.
		Assert.False(MGAdsManager.getInstance().isShowingAd);

		// A request for another placement while one is shown leaves the shown one's fallback as it is.
		GameRun.Run("click CloseInterstitial");
		Placement("first", 1, 0, new[] { "Heyzap", "Jalnovio" }).jalnovioDisplayAppId = "0";
		Placement("second", 1, 0, new[] { "Applovin" });
		MGAdsManager.getInstance().ShowAd("first");
		// Applovin's failure for second comes while first is still moving from Heyzap to Jalnovio;
		// the open popup shows that first's chain still reached Jalnovio.
		MGAdsManager.getInstance().ShowAd("second");
		GameRun.Run("wait 0.5");
		Assert.True(GameRun.Active("InterstitialPopup"));
	}

	[Fact]
	public void BannerAndInterstitialUpdatesSwapKnownAppsAndTakeNewOnes() {
		GameRun.Start();
		MGJalnovioInterstitial first = MGJalnovioInterstitial.GetInterstitial(0), second = MGJalnovioInterstitial.GetInterstitial(1);
		// An interstitial with an empty path counts as up to date when its app id and link match,
		// whatever the last two numbers are; a non-empty path makes it stale.
		Assert.True(first.IsUptoDate(1, string.Empty, "https://store.example/app/1", 99, 7));
		Assert.False(first.IsUptoDate(1, "p", "https://store.example/app/1", 0, 0));
		// No download is needed for app 2 because another slot holds it. Afterwards slot 0 reports
		// app 2 and slot 1 app 1, so the two slots have swapped.
		Assert.False(MGJalnovioInterstitial.IsDownloadNeeded(2, "p", "l", 0, first));
		Assert.Equal(2, first.AppId);
		Assert.Equal("1", first.FilePath);
		Assert.Equal(1, second.AppId);

		MGJalnovioBanner banner = MGJalnovioBanner.GetBanner(0);
		// No banner holds app 3, so a download is needed, and banner 0 takes the new app's link at
		// once and no longer matches app 1.
		Assert.True(MGJalnovioBanner.IsDownloadNeeded(3, "https://x/3.png", "https://store.example/app/3", 7, banner));
		Assert.False(banner.IsUptoDate(1, string.Empty, "https://store.example/app/1", 0, 0));
		Assert.Equal("https://store.example/app/3", banner.Link);
		// Index 4 has no banner, and the lookup gives null.
		Assert.Null(MGJalnovioBanner.GetBanner(4));
	}

	[Fact]
	public void SocketBannerAndInterstitialFilesRoundTrip() {
		GameRun.Start();
		MGAdsPlacementObject p = Placement("saved", 1, 0);
		MGAdsSocket socket = new MGAdsSocket();
		socket.placement = "saved"; socket.position = 0; socket.weight = 40;
		socket.AddNetwork(0, MGAdsNetworkObject.GetNetwork("Chartboost"));
		socket.AddNetwork(1, MGAdsNetworkObject.GetNetwork("Jalnovio"));
		MGAdsSockets.AddSocket(p, socket);
		MGAdsSockets.Save("saved");
		MGAdsSockets.sockets.Clear();
		MGAdsSockets.Load("saved");
		// Loaded sockets are keyed by placement name and then indexed twice, here to the first
		// socket. Network names come back in tmpNetworks, and GetNetworksList turns them into
		// network objects in their saved order.
		MGAdsSocket loaded = MGAdsSockets.sockets["saved"][0][0];
		Assert.Equal(40, loaded.weight);
		Assert.Equal("Jalnovio", loaded.tmpNetworks[1]);
		Assert.Equal(new[] { "Chartboost", "Jalnovio" }, loaded.GetNetworksList().ConvertAll(n => n.name));

		MGAdsConfig.JalnovioImage image = new MGAdsConfig.JalnovioImage { appID = 5, link = "https://store.example/app/5", image = new Texture2D(8, 8) };
		MGBanners.getInstance().InitAdd(image, 0);
		MGBanners.getInstance().Save();
		MGBanners.getInstance().Clear();
		// Clear empties the in-memory list, so item 0 is null until Load reads the saved file
		// back.
		Assert.Null(MGBanners.getInstance().GetItem(0));
		MGBanners.getInstance().Load();
		Assert.Equal("https://store.example/app/5", MGBanners.getInstance().GetItem(0).link);
		// Banner images go to banners/<appID>/<index>.png under persistentDataPath; interstitials
		// below use interstitials/<appID>/<index>.jpg.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "banners", "5", "0.png")));

		MGInterstitials.getInstance().InitAdd(image, 0);
		MGInterstitials.getInstance().Save();
		MGInterstitials.getInstance().Clear();
		MGInterstitials.getInstance().Load();
		Assert.Equal(5, MGInterstitials.getInstance().GetItem(0).appID);
		// Only index 0 was added, so index 1 stays null after Load.
		Assert.Null(MGInterstitials.getInstance().GetItem(1));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "interstitials", "5", "0.jpg")));
	}
}
