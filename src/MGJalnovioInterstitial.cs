/*
 * Describes one bundled interstitial asset loaded from Resources under Ads/Interstitials/Data. Its
 * app id, path, link, timestamp and image name are stored in PlayerPrefs under keys suffixed with
 * its position. The properties read PlayerPrefs first and fall back to the serialized fields, and
 * the setters write both, so values saved at runtime override the asset. IsDownloadNeeded uses
 * these properties to swap or replace stored values when new ad data arrives, and GetImage builds
 * a sprite from the image resource named by FilePath.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

[Serializable]
public class MGJalnovioInterstitial : ScriptableObject {
    public int _appId;
	public string _path;
    public string _link;
    public int _timestamp;
    public int _position;
	
	public string _filePath;

	public MGJalnovioInterstitial(int appID, string path, string link, int timestamp, int position){
        // Assigned before the properties, because every PlayerPrefs key they use ends with
        // _position; for example, position 3 writes Inter_Id3.
        _position = position;
		AppId = appID;
        Debug.Log(AppId + " "+position);
		Path = path;
		Link = link;
		Timestamp = timestamp;
		// The image resource is named after the position, so position 3 loads
		// Ads/Interstitials/Images/3.
		FilePath = position.ToString();
	}
	
	public static MGJalnovioInterstitial[] GetInterstitials(){
        return Array.ConvertAll(Resources.LoadAll("Ads/Interstitials/Data/", typeof(MGJalnovioInterstitial)), o => (MGJalnovioInterstitial)o );
	}

    public static List<MGJalnovioInterstitial> GetInterstitialsList()
    {
        MGJalnovioInterstitial[] data = GetInterstitials();

        List<MGJalnovioInterstitial> listData = new List<MGJalnovioInterstitial>();
        foreach (MGJalnovioInterstitial item in data)
        {
            listData.Add(item);
        }

        return listData;
    }

    /// <summary>
    /// Loads the data asset named by the position, such as Ads/Interstitials/Data/3, or returns
    /// null if none exists.
    /// </summary>
    public static MGJalnovioInterstitial GetInterstitial(int position)
    {
        return (MGJalnovioInterstitial)Resources.Load("Ads/Interstitials/Data/" + position, typeof(MGJalnovioInterstitial));
    }
	
	/// <summary>
	/// When an asset with the same app id and timestamp exists, its values swap with
	/// interstitialUpdate and no download is needed; otherwise interstitialUpdate takes the new
	/// values and true is returned.
	/// </summary>
	public static bool IsDownloadNeeded(int appId, string path, string link, int timestamp, MGJalnovioInterstitial interstitialUpdate){
		MGJalnovioInterstitial[] interstitials = GetInterstitials();
		
		foreach(MGJalnovioInterstitial interstitial in interstitials){
			// Comparisons read the properties, so they use the values stored in PlayerPrefs when
			// present.
			if(interstitial.AppId == appId && interstitial.Timestamp == timestamp){
				
                // The old values are copied first because each setter writes PlayerPrefs
                // immediately under its own position key.
                int tmpAppId = interstitialUpdate.AppId;
                string tmpPath = interstitialUpdate.Path;
                string tmpLink = interstitialUpdate.Link;
                int tmpTimestamp = interstitialUpdate.Timestamp;
                string tmpFilePath = interstitialUpdate.FilePath;
				
                interstitialUpdate.AppId = interstitial.AppId;
                interstitialUpdate.Path = interstitial.Path;
                interstitialUpdate.Link = interstitial.Link;
                interstitialUpdate.Timestamp = interstitial.Timestamp;
                interstitialUpdate.FilePath = interstitial.FilePath;
				
                interstitial.AppId = tmpAppId;
                interstitial.Path = tmpPath;
                interstitial.Link = tmpLink;
                interstitial.Timestamp = tmpTimestamp;
                interstitial.FilePath = tmpFilePath;
				
				return false;				
			}
		}
		
        // FilePath is not changed here, so the image name stays tied to interstitialUpdate's
        // position.
        interstitialUpdate.AppId = appId;
        interstitialUpdate.Path = path;
        interstitialUpdate.Link = link;
        interstitialUpdate.Timestamp = timestamp;
		
		return true;
	}
	
	public bool IsUptoDate(int appID, string path, string link, int timestamp, int position){
		
		bool isOutOfDate = false;
		
		// Timestamp and position do not affect the result; only app id, path and link are
		// compared.
		if(appID != AppId)
			isOutOfDate = true;
		
		if(path != Path)
			isOutOfDate = true;
		
		if(link != Link)
			isOutOfDate = true;
		
		return isOutOfDate == false;
	}

    public Texture2D GetImageTexture()
    {

        return (Texture2D)Resources.Load("Ads/Interstitials/Images/" + FilePath, typeof(Texture2D));
    }

    public Sprite GetImage()
    {
        Texture2D interstitialTexture = GetImageTexture();

        // The sprite covers the whole texture with a centred pivot. A missing image resource gives
        // null, and reading its width then throws.
        return Sprite.Create(interstitialTexture, new Rect(0, 0, interstitialTexture.width, interstitialTexture.height), new Vector2(0.5f, 0.5f));
    }
	
	public int AppId {
		get { 
			// For the int properties, the first read copies the field into PlayerPrefs, so later
			// reads come from there even if the asset changes.
			if (PlayerPrefs.HasKey ("Inter_Id"+_position)) {
				return PlayerPrefs.GetInt ("Inter_Id"+_position);
			} else {
				PlayerPrefs.SetInt ("Inter_Id"+_position, _appId);
				return _appId;
			}
		}
		set { 
			PlayerPrefs.SetInt("Inter_Id"+_position, value);
			_appId = value;
		}
	}
	
	public string Path {
		get { 
			if (PlayerPrefs.HasKey ("Inter_Path"+_position)) {
				return PlayerPrefs.GetString ("Inter_Path"+_position);
			} else {
				PlayerPrefs.GetString ("Inter_Path"+_position, _path);
				return _path;
			}
		}
		set { 
			PlayerPrefs.SetString("Inter_Path"+_position, value);
			_path = value;
		}
	}
	
	public string Link {
		get { 
			if (PlayerPrefs.HasKey ("Inter_Link"+_position)) {
				return PlayerPrefs.GetString ("Inter_Link"+_position);
			} else {
				PlayerPrefs.GetString ("Inter_Link"+_position, _link);
				return _link;
			}
		}
		set { 
			PlayerPrefs.SetString("Inter_Link"+_position, value);
			_link = value;
		}
	}
	
	public int Timestamp {
		get { 
			if (PlayerPrefs.HasKey ("Inter_Time"+_position)) {
				return PlayerPrefs.GetInt ("Inter_Time"+_position);
			} else {
				PlayerPrefs.SetInt ("Inter_Time"+_position, _timestamp);
				return _timestamp;
			}
		}
		set { 
			PlayerPrefs.SetInt("Inter_Time"+_position, value);
			_timestamp = value;
		}
	}
	
	public string FilePath {
		get { 
			if (PlayerPrefs.HasKey ("Inter_File"+_position)) {
				return PlayerPrefs.GetString ("Inter_File"+_position);
			} else {
				PlayerPrefs.GetString ("Inter_File"+_position, _filePath);
				return _filePath;
			}
		}
		set { 
			PlayerPrefs.SetString("Inter_File"+_position, value);
			_filePath = value;
		}
	}
}
