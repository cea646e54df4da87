/*
 * Mirrors the banner store for interstitials. Entries gather in a pending list, and each app's
 * single image lives under persistentDataPath/interstitials/<appID>/ as JPG. InitAdd writes a
 * supplied texture as 0.jpg, and Add starts a background download to <timestamp>.jpg. Save
 * promotes the pending list and writes it as XML to interstitialInfo.dat for Load to restore, and
 * readers see only the live list until Save runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Net;

public class MGInterstitials
{
	private int timeout = 5;

	[Serializable]
	public class InterstitialData
	{
		public int appID;
		public string path;
		public string link;
		public int timestamp;
		public int position;
		public bool used;
	}

	List<InterstitialData> interstitialData = new List<InterstitialData>();
	List<InterstitialData> tmpInterstitialData = new List<InterstitialData>();


	private static MGInterstitials _instance = null;

	public static MGInterstitials getInstance()
	{
		if (_instance == null)
		{
			_instance = new MGInterstitials();
			// Set once on first creation, before Load or Save builds an XmlSerializer.
			Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		}

		return _instance;
	}

	/// <summary>
	/// Clears only the live list; pending entries still reach Save.
	/// </summary>
	public void Clear(){
		interstitialData.Clear ();
	}

	public void InitAdd(MGAdsConfig.JalnovioImage data, int position)
	{
		string rootFolder = Application.persistentDataPath + "/interstitials";
		string appFolder = rootFolder + "/" + data.appID + "/";

		if (!Directory.Exists (rootFolder + "/")) {
			Directory.CreateDirectory(rootFolder);
		}

		if (!Directory.Exists(appFolder))
		{
			Directory.CreateDirectory(appFolder);
		}

		string[] filePaths = Directory.GetFiles(appFolder);

		InterstitialData newItem = new InterstitialData();
		newItem.timestamp = 0;
		newItem.appID = data.appID;
		newItem.path = string.Empty;
		newItem.link = data.link;
		newItem.position = position;

		// Only the first listed file is checked. If it is not 0.jpg, it is deleted and the texture
		// is re-encoded, so one image per app folder is assumed.
		if (filePaths.Length == 0 || filePaths[0] != appFolder + 0 + ".jpg")
		{
			if(filePaths.Length > 0){
				File.Delete(filePaths[0]);
			}

			byte[] bytes = data.image.EncodeToJPG();
			File.WriteAllBytes(appFolder + "0.jpg", bytes);
		}

		// Insert throws ArgumentOutOfRangeException when position exceeds the pending count.
		tmpInterstitialData.Insert(position, newItem);
	}

	public void Add(int appID, string path, string link, int timestamp, int position)
	{
		string rootFolder = Application.persistentDataPath + "/interstitials";
		string appFolder = rootFolder + "/" + appID + "/";

		if (!Directory.Exists (rootFolder + "/")) {
			Directory.CreateDirectory(rootFolder);
		}

		if (!Directory.Exists(appFolder))
		{
			Directory.CreateDirectory(appFolder);
		}

		string[] filePaths = Directory.GetFiles(appFolder);

		InterstitialData newItem = new InterstitialData();
		newItem.timestamp = timestamp;
		newItem.appID = appID;
		newItem.path = path;
		newItem.link = link;
		newItem.position = position;

		string targetFile = appFolder + timestamp + ".jpg";

		// For appID 7 and timestamp 1500 the target is .../interstitials/7/1500.jpg; if that is
		// already the first file, the download is skipped.
		if (filePaths.Length == 0 || filePaths[0] != targetFile) {
			if(filePaths.Length > 0){
				File.Delete(filePaths[0]);
			}

			WebClient client = new WebClient();
			// Returns before the file is written, so the entry added below may refer to an image
			// still downloading.
			client.DownloadFileAsync(new Uri(path), targetFile);
		}

		tmpInterstitialData.Add(newItem);
	}

	public void Load() {
		string infoFile = Application.persistentDataPath + "/interstitialInfo.dat";
		if (File.Exists (infoFile)) {
			XmlSerializer serializer = new XmlSerializer (typeof(List<InterstitialData>));
			FileStream file = File.Open (infoFile, FileMode.Open);

			try {
				if (file.Length > 0) {
					interstitialData = (List<InterstitialData>)serializer.Deserialize (file);
				}
			} finally {
				file.Close ();
			}
		}
	}

	public void Save()
	{
		// Hands over the pending list object itself and starts a fresh one.
		interstitialData = tmpInterstitialData;
		tmpInterstitialData = new List<InterstitialData>();

		XmlSerializer serializer = new XmlSerializer (typeof(List<InterstitialData>));
		FileStream file = File.Create (Application.persistentDataPath + "/interstitialInfo.dat");
		serializer.Serialize (file, interstitialData);
		file.Close ();
	}

	public InterstitialData GetItem(int position) {
		// Valid positions are 0 to Count - 1; with three items, position 3 returns null.
		if (position + 1 > interstitialData.Count)
		{
			return null;
		}
		return interstitialData[position];
	}

	public List<InterstitialData> getItems()
	{
		return interstitialData;
	}
}
