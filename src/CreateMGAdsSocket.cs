/*
 * Adds an Assets/Create menu item that makes a new MGAdsSocket asset.
 */
using UnityEngine;
using UnityEditor;

public class CreateMGAdsSocket
{
	[MenuItem("Assets/Create/AdsSocket")]
	public static void CreateAsset ()
	{
		ScriptableObjectUtility.CreateAsset<MGAdsSocket>();
	}
}
