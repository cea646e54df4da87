/*
 * Keeps socket lists per placement name in a static dictionary and saves or loads them as one
 * binary file per placement under Application.persistentDataPath. Each AddSocket call appends a
 * one-entry dictionary keyed by the socket's position. Save and Load go through WriteSockets and
 * ReadSockets, which must write and read the fields in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

// A Socket contains a set of networks: offline
// a placement defines its sockets: on the server
// uses weights to deactivate certain networks on each placement: on the server
public class MGAdsSockets
{
				/// <summary>
				/// Maps a placement name to a list of position-to-socket dictionaries. Being
				/// static, it is shared by every caller.
				/// </summary>
				public static Dictionary<string, List<Dictionary<int, MGAdsSocket>>> sockets = new Dictionary<string, List<Dictionary<int, MGAdsSocket>>> ();

				public static void AddSocket (MGAdsPlacementObject placement, MGAdsSocket socket)
				{
								// A new one-entry dictionary per call means repeated positions are
								// kept as separate list entries and do not replace one another.
								Dictionary<int, MGAdsSocket> item = new Dictionary<int, MGAdsSocket> ();
								item.Add (socket.position, socket);
						
								if (!sockets.ContainsKey (placement.name)) {
												sockets [placement.name] = new List<Dictionary<int, MGAdsSocket>> ();
								}
						
								sockets [placement.name].Add (item);                      
				}

				/// <summary>
				/// File.Create overwrites any earlier file for the placement. A placement with
				/// nothing added is only logged.
				/// </summary>
				public static void Save (string placementName)
				{
								if (sockets.ContainsKey (placementName)) {
												FileStream file = File.Create (Application.persistentDataPath + "/sockets_" + placementName + ".mg");
												BinaryWriter writer = new BinaryWriter (file);
												WriteSockets (writer, sockets [placementName]);
												writer.Flush ();
												file.Close ();
								} else {
												Debug.LogWarning ("Nothing to Saved");
								}
								
				}
		
				public static void Load (string placementName)
				{
								if (File.Exists (Application.persistentDataPath + "/sockets_" + placementName + ".mg")) {
												FileStream file = File.Open (Application.persistentDataPath + "/sockets_" + placementName + ".mg", FileMode.Open);
												if (!MGAdsSockets.sockets.ContainsKey (placementName)) {
																MGAdsSockets.sockets [placementName] = new List<Dictionary<int, MGAdsSocket>> ();
												}
												// The file's contents replace the placement's
												// in-memory list instead of merging with it. The
												// loop below only logs each loaded socket.
												List<Dictionary<int, MGAdsSocket>> sockets = ReadSockets (new BinaryReader (file));
												foreach (Dictionary<int, MGAdsSocket> item in sockets) {
																foreach (KeyValuePair<int,MGAdsSocket> socket in item) {
																				MGAdsSocket s = socket.Value;
																				Debug.Log (s.placement + " " + s.position + " " + s.weight + " " + s.tmpNetworks.Count);
																}
												}
												MGAdsSockets.sockets [placementName] = sockets;
												file.Close ();                                
								} else {
												Debug.LogWarning ("Nothing to Load");
								}
				}

				/// <summary>
				/// Layout: the list count, then for each dictionary its entry count, then for each
				/// entry its key, placement, position, weight and network count, followed by each
				/// network's position and name. Strings use BinaryWriter's length-prefixed format,
				/// and null strings are written as empty, so they load back as empty.
				/// </summary>
				private static void WriteSockets (BinaryWriter writer, List<Dictionary<int, MGAdsSocket>> list)
				{
								writer.Write (list.Count);
								foreach (Dictionary<int, MGAdsSocket> item in list) {
												writer.Write (item.Count);
												foreach (KeyValuePair<int, MGAdsSocket> socket in item) {
																MGAdsSocket s = socket.Value;
																writer.Write (socket.Key);
																writer.Write (s.placement ?? string.Empty);
																writer.Write (s.position);
																writer.Write (s.weight);
																writer.Write (s.tmpNetworks.Count);
																foreach (KeyValuePair<int, string> network in s.tmpNetworks) {
																				writer.Write (network.Key);
																				writer.Write (network.Value ?? string.Empty);
																}
												}
								}
				}

				/// <summary>
				/// Reads exactly the layout WriteSockets produces, and a file cut short makes a
				/// read throw. Network entries are assigned by key, so a repeated position keeps
				/// the last name.
				/// </summary>
				private static List<Dictionary<int, MGAdsSocket>> ReadSockets (BinaryReader reader)
				{
								List<Dictionary<int, MGAdsSocket>> list = new List<Dictionary<int, MGAdsSocket>> ();
								int itemCount = reader.ReadInt32 ();
								for (int i = 0; i < itemCount; i++) {
												Dictionary<int, MGAdsSocket> item = new Dictionary<int, MGAdsSocket> ();
												int socketCount = reader.ReadInt32 ();
												for (int j = 0; j < socketCount; j++) {
																int key = reader.ReadInt32 ();
																MGAdsSocket s = new MGAdsSocket ();
																s.placement = reader.ReadString ();
																s.position = reader.ReadInt32 ();
																s.weight = reader.ReadInt32 ();
																int networkCount = reader.ReadInt32 ();
																for (int k = 0; k < networkCount; k++) {
																				int position = reader.ReadInt32 ();
																				s.tmpNetworks [position] = reader.ReadString ();
																}
																item [key] = s;
												}
												list.Add (item);
								}
								return list;
				}
}
