/*
 * Editor menu items that create a new ScriptableObject asset next to the current Project
 * selection.
 */
using UnityEngine;
using UnityEditor;
using System.IO;

public class CreateAdsNetwork {
	[MenuItem("Assets/Create/AdsNetwork")]
	public static void CreateAsset ()
	{
		ScriptableObjectUtility.CreateAsset<MGAdsNetworkObject> ();
	}
}

public static class ScriptableObjectUtility
{
    /// <summary>
    //	This makes it easy to create, name and place unique new ScriptableObject asset files.
    /// </summary>
    public static void CreateAsset<T> () where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T> ();
		// With nothing selected, Assets is used. A selected file is cut to its folder, e.g.
		// Assets/Ads/Foo.asset becomes Assets/Ads/.
		string path = AssetDatabase.GetAssetPath (Selection.activeObject);
		if (path == "") {
			path = "Assets";
		} else if (Path.GetExtension (path) != "") {
			path = path.Replace (Path.GetFileName (AssetDatabase.GetAssetPath (Selection.activeObject)), "");
		}

		// Adds a number when the name is taken, so an existing asset is never overwritten.
		string assetPathAndName = AssetDatabase.GenerateUniqueAssetPath (path + "/New " + typeof(T).ToString () + ".asset");
		
		AssetDatabase.CreateAsset (asset, assetPathAndName);
		
		AssetDatabase.SaveAssets ();
		EditorUtility.FocusProjectWindow ();
		Selection.activeObject = asset;
    }
}
