using UnityEngine;
using System;
using System.Collections.Generic;

// centralizes the ad placement logic including interval & networks - manages activation and deactivation of networks loaded from server
// holds the current counters for intervals and skips
public class MGAdsPlacementObject : ScriptableObject
{				
				// name comes from the server - should be unique
				public string name;
				/// <summary>
				/// Replaced from the server; 0 or less disables the placement in
				/// MGAdsManager.ShowAd.
				/// </summary>
				public int interval = 1;
				public int skip;
				/// <summary>
				/// Kept in PlayerPrefs under "placement_&lt;name&gt;_skip", so it lasts across
				/// sessions and never resets here.
				/// </summary>
				public int currentSkip;
				public MGAdsSocket[] sockets;                
				public string jalnovioDisplayAppId;
                
                private Dictionary<int,MGAdsSocket> tmpsockets = new Dictionary<int,MGAdsSocket> ();

				// add sockets to placement
				public void AddSocket (int position, MGAdsSocket socket)
				{
								// Duplicate positions throw ArgumentException.
								tmpsockets.Add (position, socket);
				}

				// check status of placement: skips
				public bool CanShow ()
				{									
								// If no value is stored, writes 0 and keeps the in-memory
								// currentSkip.
								if (PlayerPrefs.HasKey ("placement_" + name + "_skip")) {
												currentSkip = PlayerPrefs.GetInt ("placement_" + name + "_skip");
								} else {
												PlayerPrefs.SetInt ("placement_" + name + "_skip", 0);
								}
								Debug.Log (skip + "<=" + currentSkip);
                                // Ads are allowed once the stored count reaches skip. Example:
                                // skip 2 means the first two requests only count.
                                if (skip <= currentSkip)                                
												return true;								
								return false;
				}
				
				// add skip * after displayed
				public void AddSkip ()
				{
								PlayerPrefs.SetInt ("placement_" + name + "_skip", ++currentSkip);				
				}
				
				// gets a socket by weight
				public MGAdsSocket GetSocket ()
				{
								if (sockets != null) {
												for(int i=0;i<sockets.Length;i++){
																if (i == sockets.Length - 1) { // return last socket by default
																				return sockets [i];
																}
												
																int random = UnityEngine.Random.Range (0, 100);
																if (random < sockets [i].weight) {
																				return sockets [i];
																}
												}
								}
								return null;
				}

				// finalizes the sockets available to the placement
				// serializes the order in which they are displayed into the sockets array
				public void Save(){
						int n = tmpsockets.Count;
						if (n>0){
								sockets = new MGAdsSocket[n];
								foreach (KeyValuePair<int,MGAdsSocket> item in tmpsockets) {
										sockets[item.Key]=item.Value;
								}
						}
				}
}
