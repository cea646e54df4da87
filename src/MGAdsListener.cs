/*
 * Starts the ad system at launch and then loads the Menu level. Awake registers the local
 * placements and analytics. When the device reports a connection, Awake runs two downloads, each
 * against its own timer. The placement config fills each placement's sockets and the
 * activeNetworks list. The banner and interstitial data refreshes the locally stored Jalnovio
 * creatives. Init and BannerInit each set one of two flags, and whichever of them runs second
 * loads the Menu. Init starts only the networks the server named, or every network when none were
 * named. The component also reports Jalnovio ad clicks back to the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class MGAdsListener : MonoBehaviour
{               
		public UI2DSprite[] test;
		public UI2DSprite test2;
		/// <summary>
		/// Handed to MGAdsManager.Init in Awake, where each name becomes a dictionary key, so the
		/// names must be unique.
		/// </summary>
		public MGAdsPlacementObject[] placements;       
        public MGAdsConfig configIOS;
		public MGAdsConfig configAndroid;
		public bool isDemo = false;
        /// <summary>
        /// Local network assets that the server config named and that exist on the device.
        /// LoadConfig fills this list and Init reads it to decide which networks to start. Each
        /// network appears at most once.
        /// </summary>
        private List<MGAdsNetworkObject> activeNetworks = new List<MGAdsNetworkObject>();
        /// <summary>
        /// Init sets adsInit and BannerInit sets bannerInit. The Menu level loads only once both
        /// are true, so neither download path alone can open it.
        /// </summary>
        private bool adsInit = false;
        private bool bannerInit = false;
        /// <summary>
        /// Seconds each download may take before its timer coroutine stops it. Setup then continues
        /// with whatever data is already in place. Both timers use this value.
        /// </summary>
        public float timeout = 5.0f;
        public int counter = 0;

        private void OnEnable()
        {
            MGJalnovioManager.adClicked += adClicked;
        }

        private void OnDisable()
        {
            MGJalnovioManager.adClicked -= adClicked;
        }

        void Awake()
        {
                // Application.LoadLevelAsync replaces the scene, which would otherwise destroy the
                // listener components that Init adds here and the coroutines started below.
                DontDestroyOnLoad (this.gameObject);        
                // Placements must be registered before LoadConfig runs, because LoadConfig only
                // updates placements it finds in MGAdsManager.activePlacements.
                MGAdsManager.getInstance ().Init (placements);
				MGAnalytics.getInstance ().Init (getConfig());
                // With no connection, both setup steps run at once with the locally stored data.
                // activeNetworks is still empty here, so Init starts every network.
                if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable)
                {
                        Debug.Log("No Internet Connection");
                        Init();
                        BannerInit();
                } else
                {
						// Each download is started by name next to its timer. The string form
						// matters because each side stops the other with StopCoroutine(string),
						// which only affects coroutines started by name.
						StartCoroutine("LoadConfig");
						StartCoroutine("WWWTimer");
                        StartCoroutine("LoadBannersConfig");
                        StartCoroutine("BannersTimer");
                }
        }
        /// <summary>
        /// Returns configAndroid in every case. Every network manager, analytics and each server
        /// request in this class read their ids from it.
        /// </summary>
        public MGAdsConfig getConfig()
        {
                        return configAndroid;
        }

        /// <summary>
        /// Starts the network managers and attaches their listener components to this persistent
        /// object. init stays true, so all eight blocks run, when activeNetworks is empty: no
        /// connection, a timeout, a parse that failed before reading any network, or a config
        /// naming no local network. Otherwise only the blocks whose name the server listed run.
        /// Example: a config naming only Admob and Heyzap leaves two entries, init is false, and
        /// only those two blocks run.
        /// </summary>
        public void Init() {                                    
                        Debug.Log ("INIT");
                        bool init = true;
                        List<string> loadedNetworks = new List<string> ();
                        if (activeNetworks.Count > 0) {
                                            init = false;
                                            foreach (MGAdsNetworkObject network in activeNetworks) {
                                                                loadedNetworks.Add (network.name);
                                            }                               
                        } else {
                                            init = true;
                        }
                        Debug.Log("Networks: "+init+" "+activeNetworks.Count);
                        // These strings must match the name field of the MGAdsNetworkObject assets
                        // that LoadConfig resolved.
                        if (init || loadedNetworks.Contains ("UnityAds")) {
                                            MGUnityAdsManager.getInstance ().Init (getConfig());
                                            MGUnityAdsListener unityAdsListener = gameObject.AddComponent<MGUnityAdsListener> ();
                                            unityAdsListener.Init ();
                        }
                        if (init || loadedNetworks.Contains ("Applovin")) {
                                            MGApplovinManager.getInstance ().Init (getConfig());
                                            MGApplovinListener applovinListener = gameObject.AddComponent<MGApplovinListener> ();
                                            applovinListener.Init ();
                        }
                        if (init || loadedNetworks.Contains ("Upsight")) {
                                            MGUpsightManager.getInstance ().Init (getConfig());
                                            MGUpsightListener upsightListener = gameObject.AddComponent<MGUpsightListener> ();
                                            upsightListener.Init ();
                        }
                        if (init || loadedNetworks.Contains ("Chartboost")) {
                                            MGChartboostManager.getInstance ().Init (getConfig());
                                            // This network also needs its SDK component on a
                                            // GameObject of its own, which is created here before
                                            // its listener is initialized.
                                            new GameObject ("ChartboostManager").AddComponent<ChartboostSDK.Chartboost> ();
                                            MGChartboostListener chartboostListener = gameObject.AddComponent<MGChartboostListener> ();
                                            chartboostListener.Init ();
                        }
                        if (init || loadedNetworks.Contains ("Adcolony")) {
                                            MGAdcolonyManager.getInstance ().Init (getConfig());
                                            MGAdcolonyListener adcolonyListener = gameObject.AddComponent<MGAdcolonyListener> ();
                                            adcolonyListener.Init ();
                        }
                        if (init || loadedNetworks.Contains ("Admob")) {
							// Unlike the other blocks, the listener is created and initialized
							// first, because the manager's Init takes it as an argument.
							MGAdmobListener admobListener = gameObject.AddComponent<MGAdmobListener> ();
                            admobListener.Init ();
							MGAdmobManager.getInstance ().Init (getConfig(),admobListener);
							
                        }
                        if (init || loadedNetworks.Contains ("Heyzap")) {
                                            MGHeyzapManager.getInstance ().Init (getConfig());
                                            MGHeyzapListener heyzapListener = gameObject.AddComponent<MGHeyzapListener> ();
                                            heyzapListener.Init ();
                        }
                        if (init || loadedNetworks.Contains ("Jalnovio")) {
                                            MGJalnovioManager.getInstance().Init(getConfig());
                                            MGJalnovioListener mgListener = gameObject.AddComponent<MGJalnovioListener>();
                                            mgListener.Init();
                        }						
                        adsInit = true;
                        // Init and BannerInit can both reach this check, but only the second of
                        // the two sees both flags true, so the Menu is requested once in the
                        // normal flow.
                        if (adsInit == true && bannerInit == true)
                        {
                                Application.LoadLevelAsync("Menu");
                        }						
        }

        /// <summary>
        /// Mirrors the end of Init: whichever of the two runs last finds both flags set and loads
        /// the Menu.
        /// </summary>
        private void BannerInit()
        {
                bannerInit = true;
                if (adsInit == true && bannerInit == true)
                {
                        Application.LoadLevelAsync("Menu");
                }
        }

		/// <summary>
		/// Timeout side of the config race. If it wakes before LoadConfig's download returns, it
		/// runs Init with activeNetworks still empty, so every network starts. LoadConfig stops
		/// this timer when its download finishes first.
		/// </summary>
		private IEnumerator WWWTimer() {
                yield return new WaitForSeconds(timeout);
                Debug.Log ("WWW TIMEOUT");
                // LoadConfig is stopped while it waits on its download, so its parse and its own
                // Init call never run.
                StopCoroutine("LoadConfig");
                Init();
        }

        /// <summary>
        /// Downloads the placement config, applies it to the registered placements, then calls
        /// Init. The expected shape is placement elements with name, interval and skip attributes.
        /// Each placement holds socket children with weight and position. Each socket holds network
        /// children with name and position, plus apps for Jalnovio. Time.time in the query makes
        /// each request URL differ.
        /// </summary>
        private IEnumerator LoadConfig()
        {
                // Start a download of the given URL
				WWW www = new WWW("https://ads.adnetwork.example/apps/data/?id="+getConfig().xmlId+"&v="+getConfig().xmlVersion+"&t="+Time.time);
                // Wait for download to complete
                yield return www;
                // Reached only when the download returns before the timeout. Stopping the timer
                // here prevents a second Init call.
                StopCoroutine("WWWTimer");
                try
                {
                        // assign the downloaded XML to an XmlDocument
                        XmlDocument xmlDoc = new XmlDocument();
                        // With no resolver, DTDs and external entities that the downloaded XML
                        // refers to are not fetched.
                        xmlDoc.XmlResolver = null;
                        // An empty or non-XML response, as after a failed download, makes LoadXml
                        // throw, and the catch below logs it.
                        xmlDoc.LoadXml(www.text);
                        // finds the elements named placement
                        XmlNodeList placements = xmlDoc.GetElementsByTagName("placement");
						MGAdsConfig config = getConfig();
                        // loop through every placement
                        foreach(XmlNode placement in placements)
                        {
                                        // check if placement is active
                                        if (MGAdsManager.getInstance().activePlacements.ContainsKey(placement.Attributes["name"].Value))
                                        {
                                                // current active placement
                                                MGAdsPlacementObject currentPlacement = MGAdsManager.getInstance().activePlacements[placement.Attributes["name"].Value];
                                                // find and update current placement attributes
                                                currentPlacement.interval = int.Parse(placement.Attributes["interval"].Value);
                                                // Missing attributes or non-numeric values throw
                                                // NullReferenceException or FormatException, which
                                                // the catch below handles as it does bad XML.
                                                currentPlacement.skip = int.Parse(placement.Attributes["skip"].Value);
                                                // find all available sockets (depth, weight) for placement
                                                XmlNodeList sockets = placement.ChildNodes;
                                                // loop through every socket
                                                foreach (XmlNode socket in sockets)
                                                {
                                                                // Builds a fresh socket for each socket element. Its
                                                                // placement field records the owning placement's
                                                                // name.
                                                                MGAdsSocket mgSocket = new MGAdsSocket();
                                                                mgSocket.placement = currentPlacement.name;
                                                                // weight is a 0 to 100 chance read by
                                                                // MGAdsPlacementObject.GetSocket, and the last
                                                                // socket is returned by default. Example: with
                                                                // weights 30 then 100, the first socket is picked
                                                                // 30% of the time and the second takes the remaining
                                                                // 70%.
                                                                mgSocket.weight = int.Parse(socket.Attributes["weight"].Value);
                                                                // Socket positions must be distinct and run from 0
                                                                // to count-1 within a placement. AddSocket throws on
                                                                // a repeat, and Save stores each socket at index =
                                                                // position in an array sized to the count.
                                                                mgSocket.position = int.Parse(socket.Attributes["position"].Value);
                                                                XmlNodeList networks = socket.ChildNodes;
							                                    
                                                                // loop through every network
                                                                for (int i = 0; i < networks.Count; i++)
                                                                {
                                                                        // check if network on the server is loaded on the phone
                                                                        MGAdsNetworkObject network = MGAdsNetworkObject.GetNetwork(networks[i].Attributes["name"].Value);                                                                        
                                                                        // Network names with no local asset are dropped, so
                                                                        // the socket lists only networks this build can
                                                                        // show.
                                                                        if (network!=null)
                                                                        {
                                                                                // A network's position is its fallback order.
                                                                                // MGAdsManager tries key 0 first and moves to 1, 2
                                                                                // and so on after each error, so these positions
                                                                                // must also start at 0 without gaps. A repeated
                                                                                // position throws.
                                                                                mgSocket.AddNetwork(int.Parse(networks[i].Attributes["position"].Value), network);
                                                                                // The same network can appear in many sockets but is
                                                                                // recorded once, because Init only checks names.
                                                                                if (!activeNetworks.Contains(network))
                                                                                {
                                                                                        activeNetworks.Add(network);
                                                                                }
                                                                                // Only Jalnovio entries carry extra data. The apps
                                                                                // attribute, or "0" when it is absent or empty, goes
                                                                                // to the placement's jalnovioDisplayAppId. A later
                                                                                // Jalnovio entry in the same placement overwrites an
                                                                                // earlier one.
                                                                                switch (network.name)
                                                                                {
                                                                                        case "Jalnovio":
                                                                                                if (networks[i].Attributes["apps"]!=null && networks[i].Attributes["apps"].Value.ToString()!=string.Empty)
                                                                                                        currentPlacement.jalnovioDisplayAppId = networks[i].Attributes["apps"].Value.ToString();
                                                                                                else
                                                                                                        currentPlacement.jalnovioDisplayAppId = "0";
                                                                                                break;
                                                                                }
                                                                        }
                                                                }
                                                                // The socket waits in the placement's tmpsockets
                                                                // until Save builds the sockets array.
                                                                currentPlacement.AddSocket(mgSocket.position, mgSocket);
                                                }
                                                // Save replaces the sockets array only when at least
                                                // one socket was buffered. A placement element with
                                                // no sockets keeps its previous array.
                                                currentPlacement.Save();
                                        }
                                        
                        }
                } catch (System.Exception e)
                {
                        // Any failure ends the parse where it happened. Placements already saved
                        // keep their new settings and later ones keep the old. activeNetworks
                        // keeps the networks read so far, which then limits what Init starts.
                        Debug.Log(e.Message);
                }
                // Runs after both success and errors so Menu loading is never blocked.
                Init();
        }
        /// <summary>
        /// Same race as WWWTimer, for the banner download. On timeout, banner setup is marked done
        /// and the stored creatives stay as they are.
        /// </summary>
        private IEnumerator BannersTimer() {
                yield return new WaitForSeconds(timeout);
                Debug.Log ("Banners TIMEOUT");
                StopCoroutine("LoadBannersConfig");
                BannerInit();
        }


        /// <summary>
        /// Downloads the list of banners and interstitials and refreshes the local creatives that
        /// are out of date. Each element carries appid, path, link, timestamp and position.
        /// position selects the local slot, and an element whose position has no local slot is
        /// skipped.
        /// </summary>
        private IEnumerator LoadBannersConfig()
        {
				WWW www = new WWW("https://ads.adnetwork.example/banners/app/?id="+getConfig().xmlId+"&v="+getConfig().xmlVersion+"&t="+Time.time);
                // Wait for download to complete
                yield return www;
                // Stops the timer so it cannot call BannerInit a second time.
                StopCoroutine("BannersTimer");
                try
                {
                        // assign the downloaded XML to an XmlDocument
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(www.text);
                        // finds the elements named banner
                        XmlNodeList banners = xmlDoc.GetElementsByTagName("banner");
                        counter=0;
                        // loop through every banner
                        foreach(XmlNode banner in banners)
                        {

                                // All five attributes are required, and the numeric ones must
                                // parse. One bad element throws and skips every element after it,
                                // interstitials included.
                                int id = int.Parse(banner.Attributes["appid"].Value);
                                string path = banner.Attributes["path"].Value;
                                string link = banner.Attributes["link"].Value;
                                int timestamp = int.Parse(banner.Attributes["timestamp"].Value);
                                int position = int.Parse(banner.Attributes["position"].Value);
                                                
                                MGJalnovioBanner mgBanner = MGJalnovioBanner.GetBanner(position);
                                                if (mgBanner != null)
                                                {
                                                        // A download starts only when the slot is not up to
                                                        // date and IsDownloadNeeded also returns true for
                                                        // the new values.
                                                        if(!mgBanner.IsUptoDate(id, path, link, timestamp, position))
                                                        {
                                                                if (MGJalnovioBanner.IsDownloadNeeded(id, path, link, timestamp, mgBanner))
                                                                {
                                                                   // Each image download runs as its own coroutine.
                                                                   // BannerInit below does not wait for them, so the
                                                                   // Menu can open before new images arrive.
                                                                   StartCoroutine(UpdateBanner(mgBanner, path));
                                                            }
                                                        }
                                                }
                         }
						 
						 // Interstitials follow the same rules as banners, checked against
						 // MGJalnovioInterstitial slots.
						 XmlNodeList interstitials = xmlDoc.GetElementsByTagName("interstitial");						 
						  // loop through every interstitial
                        foreach(XmlNode interstitial in interstitials)
                        {

                                int id = int.Parse(interstitial.Attributes["appid"].Value);
                                string path = interstitial.Attributes["path"].Value;
                                string link = interstitial.Attributes["link"].Value;
                                int timestamp = int.Parse(interstitial.Attributes["timestamp"].Value);
                                int position = int.Parse(interstitial.Attributes["position"].Value);
                                                
                                MGJalnovioInterstitial mginter = MGJalnovioInterstitial.GetInterstitial(position);
                                                if (mginter != null)
                                                {
                                                        if(!mginter.IsUptoDate(id, path, link, timestamp, position))
                                                        {
                                                                if (MGJalnovioInterstitial.IsDownloadNeeded(id, path, link, timestamp, mginter))
                                                                {
                                                                   StartCoroutine(UpdateInterstitial(mginter, path));
                                                            }
                                                        }
                                                }
                         }

				} catch (System.Exception e)
                {
                        Debug.Log(e.Message);
                }
                // Called after success or any error, so Menu still opens.
                BannerInit();
        }
	
		/// <summary>
		/// Fetches one image from the server-given path and decodes it into the texture the
		/// interstitial slot already holds, so anything using that texture sees the new image. On a
		/// download error the texture is left unchanged.
		/// </summary>
		private IEnumerator UpdateInterstitial(MGJalnovioInterstitial inter, string path)
        {
                                                WWW www = new WWW(path);
                                                yield return www;
                                                Debug.Log(path);
                                                if (www.error == null)
                                                {
                                                        Debug.Log(inter._position);
                                                        // LoadImageIntoTexture decodes into the target
                                                        // texture, which is then adjusted.
                                                        Texture2D texture = inter.GetImageTexture();
                                                        www.LoadImageIntoTexture(texture);
                                                        texture.mipMapBias = 0.0f;
                                                        // Compress(false) converts the decoded texture to a
                                                        // compressed format using the lower-quality mode.
                                                        texture.Compress(false);
                                                }
        }

        /// <summary>
        /// Same steps as UpdateInterstitial, applied to a banner slot's texture.
        /// </summary>
        private IEnumerator UpdateBanner(MGJalnovioBanner banner, string path)
        {
                                                WWW www = new WWW(path);
                                                yield return www;
                                                Debug.Log(path);
                                                if (www.error == null)
                                                {
                                                        Debug.Log(banner._position);
                                                        Texture2D texture = banner.GetImageTexture();
                                                        www.LoadImageIntoTexture(texture);
                                                        texture.mipMapBias = 0.0f;
                                                        texture.Compress(false);
                                                }
        }

        /// <summary>
        /// Handler for MGJalnovioManager.adClicked; subscribed only while this component is
        /// enabled.
        /// </summary>
        private void adClicked(int id, string type)
        {
        // Each click gets its own coroutine, because the report has to wait on a web request.
        StartCoroutine(JalnovioClicked(id, type));
        }

        /// <summary>
        /// Reports a click to the server with the config's xmlId, the type and the content id. The
        /// reply is only logged, and a failed request changes nothing.
        /// </summary>
        private IEnumerator JalnovioClicked(int id, string type)
        {
                // type is escaped so characters such as spaces or & cannot break the query string.
                // id is an int and needs no escaping.
                string path = "https://ads.adnetwork.example/apps/click/?id="+getConfig().xmlId+"&type="+WWW.EscapeURL(type)+"&content_id="+id;
                WWW www = new WWW(path);
                yield return www;
                Debug.Log (www.error);
                Debug.Log (www.text);
        }

}
