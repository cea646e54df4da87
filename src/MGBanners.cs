/*
 * Tracks promotional banner entries and keeps one image per app under
 * persistentDataPath/banners/<appID>/. Add and InitAdd queue entries in a pending list. When an
 * app folder lacks the expected file, Add fetches the image from a URL and InitAdd writes a
 * supplied texture as PNG. Save promotes the pending list to the live list and writes it as XML to
 * bannersInfo.dat, and Load reads it back. GetItem and getItems see only the live list, so new
 * entries appear only after Save.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Net;

public class MGBanners
{
	private int timeout = 5;
	
	[Serializable]
	public class BannerData
	{
		public int appID;
	    public string path;
        public string link;
        public int timestamp;
        public int position;
        public bool used;
	}
	
	List<BannerData> bannersData = new List<BannerData>();
    List<BannerData> tmpBannersData = new List<BannerData>();
	
	
	private static MGBanners _instance = null;

	public static MGBanners getInstance()
	{
		if (_instance == null)
		{
			_instance = new MGBanners();
			// Set once, when the singleton is first created, so it is in place before Load or Save
			// builds an XmlSerializer.
			Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		}

		return _instance;
	}

    /// <summary>
    /// Empties only the live list; pending entries from Add or InitAdd survive and are still
    /// promoted by Save.
    /// </summary>
    public void Clear(){
		bannersData.Clear ();
	}

    public void Add(int appID, string path, string link, int timestamp, int position)
    {
 
		if (!Directory.Exists (Application.persistentDataPath + "/banners/")) {
			Directory.CreateDirectory(Application.persistentDataPath + "/banners");			
		}


        if (!Directory.Exists(Application.persistentDataPath + "/banners/"+appID+"/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/banners/"+appID+"/");
        }

        string[] filePaths = Directory.GetFiles(Application.persistentDataPath + "/banners/" + appID + "/");

        BannerData newItem = new BannerData();
        newItem.timestamp = timestamp;
        newItem.appID = appID;
        newItem.path = path;
        newItem.link = link;
        newItem.position = position;

        // Re-fetches unless the folder's first listed file is already <timestamp>.png. For
        // example, appID 7 with timestamp 1500 expects .../banners/7/1500.png, and any other first
        // file there is deleted first.
        if (filePaths.Length == 0 || filePaths[0] != Application.persistentDataPath + "/banners/" + appID + "/" + timestamp + ".png") {
            if(filePaths.Length > 0){
                Debug.Log("DELETE ADD:"+filePaths[0]);
                File.Delete(filePaths[0]);
            }
            
            WebClient client = new WebClient();
            // The download runs in the background, so the image may not exist yet when Add
            // returns; the entry is recorded regardless.
            client.DownloadFileAsync(new Uri(path), Application.persistentDataPath + "/banners/" + appID + "/" + timestamp + ".png");
        }

        tmpBannersData.Add(newItem);
    }

    public void InitAdd(MGAdsConfig.JalnovioImage data, int position)
    {
        if (!Directory.Exists (Application.persistentDataPath + "/banners/")) {
            Directory.CreateDirectory(Application.persistentDataPath + "/banners");			
        }
        
        
        if (!Directory.Exists(Application.persistentDataPath + "/banners/"+data.appID+"/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/banners/"+data.appID+"/");
        }

        string[] filePaths = Directory.GetFiles(Application.persistentDataPath + "/banners/" + data.appID + "/");
        
        BannerData newItem = new BannerData();
        newItem.timestamp = 0;
        newItem.appID = data.appID;
        newItem.path = string.Empty;
        newItem.link = data.link;
        newItem.position = position;
        
        // Bundled images are written as 0.png, matching the timestamp of 0 set above, so a folder
        // whose first file is already 0.png is left untouched.
        if (filePaths.Length == 0 || filePaths[0] != Application.persistentDataPath + "/banners/" + data.appID + "/" + 0 + ".png")
        {            
            if(filePaths.Length > 0){
                Debug.Log("DELETE INIT:"+filePaths[0]);
                File.Delete(filePaths[0]);
            }
            
            byte[] bytes = data.image.EncodeToPNG();
            File.WriteAllBytes(Application.persistentDataPath + "/banners/" + data.appID + "/0.png", bytes);
            Debug.Log("Save File: "+Application.persistentDataPath + "/banners/" + data.appID + "/0.png");
        }
        
        // Insert throws ArgumentOutOfRangeException if position is greater than the pending count,
        // so InitAdd positions must fall within the entries already queued.
        tmpBannersData.Insert(position,newItem);
    }

	public void Load() {
		if (File.Exists (Application.persistentDataPath + "/bannersInfo.dat")) {
			XmlSerializer serializer = new XmlSerializer (typeof(List<BannerData>));
			FileStream file = File.Open (Application.persistentDataPath + "/bannersInfo.dat", FileMode.Open);
			
			try {
				if (file.Length > 0) {
					bannersData = (List<BannerData>)serializer.Deserialize (file);
				}
			} finally {
				file.Close ();
			}
		}
	}

    public void Save()
    {
        // The pending list object itself becomes the live list, not a copy, and a new empty
        // pending list is started.
        bannersData = tmpBannersData;
        tmpBannersData = new List<BannerData>();

		XmlSerializer serializer = new XmlSerializer (typeof(List<BannerData>));
		FileStream file = File.Create (Application.persistentDataPath + "/bannersInfo.dat");
		serializer.Serialize (file, bannersData);
		file.Close ();
	}

	public BannerData GetItem(int position) {
        if (position + 1 > bannersData.Count)
        {
            return null;
        }
			return bannersData[position];

	}
    public List<BannerData> getItems()
    {
        return bannersData;
    }
}
