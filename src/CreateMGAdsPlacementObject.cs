/*
 * Adds an Assets/Create menu item that makes a new MGAdsPlacementObject asset.
 */
using UnityEngine;
using UnityEditor;

public class CreateMGAdsPlacementObject
{
	[MenuItem("Assets/Create/AdsPlacement")]
	public static void CreateAsset ()
	{
		ScriptableObjectUtility.CreateAsset<MGAdsPlacementObject>();
	}
}
