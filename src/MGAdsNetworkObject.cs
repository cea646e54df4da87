using UnityEngine;
using System;

// calls networks when they are loaded locally - based on name attribute set on server
// all network assets must be loaded into resources/ads/networks
public class MGAdsNetworkObject : ScriptableObject
{
				public string name;
				public static MGAdsNetworkObject[] networks;

				// loads the networks locally
				public static void LoadAll ()
				{                               
								// The list is loaded once and cached; assets added to Resources
								// later are not seen until LoadAll runs again.
								networks = Array.ConvertAll (Resources.LoadAll ("Ads/Networks", typeof(MGAdsNetworkObject)), o => (MGAdsNetworkObject)o);
				}
				
				// gets network by name
				public static MGAdsNetworkObject GetNetwork (string name)
				{
								if (networks == null) {
												LoadAll ();
								}
								foreach (MGAdsNetworkObject network in networks) {
												if (network.name == name) {
																return network;
												}
								}
								// Null for names with no local asset; callers drop those networks.
								return null;
				}
}
