using UnityEngine;
using System.Collections.Generic;

// A Socket contains a set of networks: offline
// a placement defines its sockets: on the server
// uses weights to deactivate certain networks on each placement: on the server
[System.Serializable]
public class MGAdsSocket : ScriptableObject
{
				public string placement=string.Empty;
				public int position;
				public int weight = 100;

				// networks resolved from tmpNetworks (position, network name)
				[System.NonSerialized]
				private Dictionary<int,MGAdsNetworkObject> networks;
				[System.NonSerialized]
				private List<MGAdsNetworkObject> networksList;
				public Dictionary<int,string> tmpNetworks = new Dictionary<int,string>(); //int position, string networkname

				public void AddNetwork (int position, MGAdsNetworkObject network)
				{
								// A repeated position in one socket throws ArgumentException.
								tmpNetworks.Add (position, network.name);
				}				

				/// <summary>
				/// Ordered by dictionary enumeration, not sorted by position; names with no asset
				/// are left out.
				/// </summary>
				public List<MGAdsNetworkObject> GetNetworksList ()
				{   
						if (networksList != null)
								return networksList;

						networksList = new List<MGAdsNetworkObject>();
						foreach (KeyValuePair<int, string> item in tmpNetworks) {							
							MGAdsNetworkObject netObj = MGAdsNetworkObject.GetNetwork(item.Value);
							if (netObj != null){
								networksList.Add(netObj);
							}
						}
						return networksList;
				}

				/// <summary>
				/// Keyed by position; names with no asset are left out, so positions can have gaps.
				/// </summary>
				public Dictionary<int,MGAdsNetworkObject> GetNetworks ()
				{   
						if (networks != null)
								return networks;

						networks = new Dictionary<int, MGAdsNetworkObject> ();
						foreach (KeyValuePair<int, string> item in tmpNetworks) {							
								MGAdsNetworkObject netObj = MGAdsNetworkObject.GetNetwork (item.Value);
								if (netObj != null) {
									networks.Add (item.Key, netObj);
								}
						}

						return networks;
				}

}
