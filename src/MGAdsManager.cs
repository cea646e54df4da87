/*
 * Singleton that decides when an ad is shown for a named placement and which network shows it.
 * Init registers placements and AddNetwork registers networks. ShowAd checks the placement's
 * interval, skip count and socket, then asks the socket's network at position 0. Networks report
 * back through AdError, AdDisplayed and AdClosed. An error moves on to the next network in the
 * same socket, a display advances the placement's counters, and each callback raises its static
 * event. currentPlacement, currentSocket, currentAd and isShowingAd carry one request across these
 * calls, so only one ad is in progress at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

// manages our ad system
// manages all network script
// checks the status of the placements 
// logic for switching among ads
// calculates intervals and skips
public class MGAdsManager
{
				
				/// <summary>
				/// State of the request in progress. ShowAd sets it, and the network callbacks read
				/// and clear it. currentAd is the position key of the network being tried within
				/// currentSocket.
				/// </summary>
				public MGAdsPlacementObject currentPlacement;
				public MGAdsSocket currentSocket;
				public int currentAd;
				/// <summary>
				/// True from the moment a network is asked to show until it displays or closes, or
				/// the socket runs out of networks. While true, ShowAd refuses new requests.
				/// </summary>
				public bool isShowingAd;

				// ad events
				public delegate void ClosedHalder ();
				public delegate void DisplayedHalder ();
				public delegate void ErrorHandler ();
				/// <summary>
				/// These static events are raised for every placement. OnAdError fires even when
				/// the error belongs to another placement, or when the request moves on to the next
				/// network.
				/// </summary>
				public static event ClosedHalder OnAdClosed;
				public static event DisplayedHalder OnAdDisplayed;
				public static event ErrorHandler OnAdError;

				// instance variables
				public Dictionary<string, MGAdsNetwork> activeNetworks = new Dictionary<string, MGAdsNetwork> ();
				/// <summary>
				/// Keyed by placement name. LoadConfig looks placements up here to apply the server
				/// settings.
				/// </summary>
				public Dictionary<string, MGAdsPlacementObject> activePlacements = new Dictionary<string, MGAdsPlacementObject> ();
				/// <summary>
				/// Per-placement count of shows and interval skips, and ShowAd shows only when the
				/// count is a multiple of interval. The count lives only in memory, unlike the skip
				/// count MGAdsPlacementObject keeps in PlayerPrefs.
				/// </summary>
				public Dictionary<MGAdsPlacementObject, int> placementIntervals = new Dictionary<MGAdsPlacementObject, int> ();
				private static MGAdsManager _instance = null;

				// singleton pattern
				public static MGAdsManager getInstance ()
				{
								// Created on first use. The same instance then serves every
								// caller.
								if (_instance == null) {
												_instance = new MGAdsManager ();
								}
								return _instance;
				}

				// init - adds placements to the managers
				public void Init (MGAdsPlacementObject[] placements)
				{
								// Dictionary.Add throws on a repeated placement name, and on every
								// placement if Init runs a second time.
								foreach (MGAdsPlacementObject placement in placements) {
												activePlacements.Add (placement.name, placement);
												// Counts start at 0, and 0 % interval is 0, so the
												// first request that passes the other checks shows
												// an ad.
												placementIntervals.Add (placement, 0);
								}
				}

				// adds the network scripts to the manager
				public void AddNetwork (MGAdsNetwork network)
				{
								// The first network registered under a name is kept, and later
								// ones with the same name are ignored.
								if (!activeNetworks.ContainsKey (network.GetName ())) {
												activeNetworks.Add (network.GetName (), network);
								}
				}

				// called by user to show ads
				// determines if ad is showing or can show, if interval is correct - based on params from the server
				// determines if placement is cached
				public void ShowAd (string placementName)
				{
								if (activePlacements.ContainsKey (placementName)) {
												ShowAd (activePlacements [placementName]);
								} else {
												Debug.LogWarning ("No Placement: " + placementName);
								}
				}

				// Ad Placement logic - works init
				public void ShowAd (MGAdsPlacementObject placement)
				{
								// Checks run in this order: an interval of 0 or below disables the
								// placement, then the placement must have sockets, then its skip
								// count must allow it, then GetSocket picks a socket by weight.
								if (placement.interval > 0) {
												if (placement.sockets.Length > 0) {
																// Example with skip = 2 and a stored count of 0:
																// CanShow fails and AddSkip stores 1, the next call
																// stores 2, and from the third call 2 <= 2 lets ads
																// through. The count is kept in PlayerPrefs, so it
																// carries over between sessions.
																if (placement.CanShow ()) {
																				MGAdsSocket socket = placement.GetSocket ();                                                                
																				if (socket != null) {
																								if (!isShowingAd) {
																												currentSocket = socket;
																												currentAd = 0;
																												currentPlacement = placement;
																												// Looks up key 0, so the socket's networks must
																												// include position 0, or the lookup throws
																												// KeyNotFoundException.
																												MGAdsNetwork network = GetNetwork (currentSocket.GetNetworks () [currentAd]);
																												// Example with interval 3: counts 0 and 3 show an
																												// ad, while counts 1 and 2 only add one. A display
																												// or an exhausted socket also adds one, so every
																												// third call shows.
																												if (placementIntervals [placement] % placement.interval == 0) {
																																// Set before the network is called, so any ShowAd
																																// that arrives before the network reports back is
																																// refused.
																																isShowingAd = true;
																																// A missing network counts as its error, so the
																																// next network is asked.
																																if (network != null) {
																																				Debug.Log ("Is network cached? : " + network.isCached (placement));
																																				network.ShowAd (placement);
																																} else {
																																				AdError (placement.name, null);
																																}
																												} else {
																																if (placementIntervals.ContainsKey (currentPlacement)) {
																																				placementIntervals [currentPlacement]++;
																																}
																																// currentSocket and currentAd stay set, but with
																																// currentPlacement null, AdError treats later errors
																																// as belonging to no request.
																																currentPlacement = null;
																												}
																								} else {
																												Debug.Log ("Ad currently Active");
																								}
																				}
																} else {
																				Debug.Log ("Placement: " + placement.name + " Skip");
																				placement.AddSkip ();
																}
												} else {
																Debug.LogWarning ("Placement: " + placement.name + " has no sockets");
												}
								} else {
												Debug.Log ("Placement: " + placement.name + " Disabled");
								}
								
				}

				// checks if placement is cached - called by user
				public bool isCached (string placementName)
				{
								// Returns true as soon as any network in any socket reports the
								// placement cached. Returns false for unknown placements,
								// placements with no sockets, or when nothing is cached.
								if (activePlacements.ContainsKey (placementName)) {
												if (activePlacements [placementName].sockets.Length > 0) {
																foreach (MGAdsSocket socket in activePlacements[placementName].sockets) {
																				foreach (MGAdsNetworkObject networkObj in socket.GetNetworksList()) {
																								MGAdsNetwork network = GetNetwork (networkObj);
                                                                                                                                                                                                                                                                                                                
																								if (network != null && network.isCached (activePlacements [placementName])) {
                                                                                                                                                                                                                                                                                                                                                return true;
																								}
																				}
																}
												}
								} else {
												Debug.LogWarning ("No Placement: " + placementName);
												return false;
								}
								return false;
				}


				// called by user
				public void CacheAd (string placementName)
				{
								if (activePlacements.ContainsKey (placementName)) {
												CacheAd (activePlacements [placementName]);
								} else {
												Debug.LogWarning ("No Placement: " + placementName);
								}
				}

				// caches ad
				public void CacheAd (MGAdsPlacementObject placement)
				{
								// Asks every resolved network in every socket to cache the
								// placement, so a network listed in several sockets is asked more
								// than once.
								if (placement.sockets.Length > 0) {
												foreach (MGAdsSocket socket in placement.sockets) {
																foreach (MGAdsNetworkObject networkObj in socket.GetNetworksList()) {
																				MGAdsNetwork network = GetNetwork (networkObj);                                                                
																				if (network != null) {
																								Debug.Log ("Is network cached? : " + network.isCached (placement));
																								network.CacheAd (placement);
																				}
																}
												}
								}
				}

				// gets network from list of networks
				public MGAdsNetwork GetNetwork (MGAdsNetworkObject networkObj)
				{
								// Returns only networks registered through AddNetwork. An asset
								// whose network never registered gives null and a warning.
								if (activeNetworks.ContainsKey (networkObj.name)) {
												return activeNetworks [networkObj.name];
								} else {
												Debug.LogWarning ("No Network: " + networkObj.name);
												return null;
								}
								
				}

				// called by ad network - logic (switch ads)
				public void AdError (string location, MGAdsNetwork network)
				{
								if (OnAdError != null) {
												OnAdError ();
								}
								if (currentSocket != null && currentPlacement != null) {
												Debug.Log (currentPlacement.name);
												Debug.Log (currentAd + " " + currentSocket.GetNetworksList ().Count);
												// Another placement's error leaves the current request as it is.
												if (location != null && location != currentPlacement.name) {
																return;
												}
												// Fallback walk with networks at positions 0, 1 and
												// 2: a failure at 0 moves currentAd to 1 and asks
												// that network, and a failure there moves to 2. A
												// failure at 2 fails this test because 3 is not
												// below 3, which ends the request.
												if (currentAd + 1 < currentSocket.GetNetworksList ().Count) {
																currentAd++;
																if (location == null) {
																				// A missing next network counts as its error, so
																				// the one after it is asked.
																				MGAdsNetwork cNetwork = GetNetwork (currentSocket.GetNetworks () [currentAd]);
																				if (cNetwork != null) {
																								Debug.Log ("Is network cached? : " + cNetwork.isCached (currentPlacement));
																								cNetwork.ShowAd (currentPlacement);
																				} else {
																								AdError (location, null);
																				}
																} else if (location == currentPlacement.name) {
																				MGAdsNetwork cNetwork = GetNetwork (currentSocket.GetNetworks () [currentAd]);
																				if (cNetwork != null) {
																								Debug.Log ("Is network cached? : " + cNetwork.isCached (currentPlacement));
																								cNetwork.ShowAd (currentPlacement);
																				} else {
																								AdError (location, null);
																				}
																}
												} else {
																// An exhausted socket counts toward the interval
																// like a shown ad, so the next attempt waits a full
																// interval. currentPlacement is not cleared here.
																if (placementIntervals.ContainsKey (currentPlacement)) {
																				placementIntervals [currentPlacement]++;
																}
																Debug.Log ("NO ADS FOR placement: " + currentPlacement.name);
																isShowingAd = false;

												}
								} else {
												// An error with no request in progress only clears
												// the busy flag.
												isShowingAd = false;
								}
								
				}

				// called by ad network - logic
				public void AdDisplayed (string location, MGAdsNetwork network)
				{
								isShowingAd = false;
								// The placement is looked up by name when the network gives one;
								// otherwise the request's currentPlacement is used. Either way,
								// its stored skip count and its interval count each rise by one.
								if (location != null) {
												if (activePlacements.ContainsKey (location) && placementIntervals.ContainsKey (activePlacements [location])) {
																activePlacements [location].AddSkip ();
																placementIntervals [activePlacements [location]]++;
												}
								} else {
												if (currentPlacement != null && placementIntervals.ContainsKey (currentPlacement)) {
																currentPlacement.AddSkip ();
																placementIntervals [currentPlacement]++;
												}
								}
                                
								if (OnAdDisplayed != null) {
												OnAdDisplayed ();
								}                             
                                
								// Ends the request, so AdError treats any later error from this
								// socket as having no request.
								currentPlacement = null; 
				}

				// called by ad network - logic
				public void AdClosed (string location, MGAdsNetwork network)
				{
								// Closing only clears the busy flag and raises OnAdClosed. The
								// counters are advanced by AdDisplayed, not here.
								isShowingAd = false;
								if (OnAdClosed != null) {
												OnAdClosed ();
								}
				}
}
