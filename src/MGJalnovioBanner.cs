/*
 * Holds one bundled banner slot: an asset loaded from Resources under Ads/Banners/Data, whose
 * values are mirrored in PlayerPrefs under keys ending in the slot position, so stored prefs take
 * precedence over the asset's serialized fields. The static loaders return the assets.
 * IsDownloadNeeded rewrites a slot's values from a matching asset or from new server values. The
 * image is then loaded by FilePath from Ads/Banners/Images. The int getters write the field into
 * prefs on first read; the string getters do not.
 */
using UnityEngine;
using System;
using System.IO;

[Serializable]
public class MGJalnovioBanner : ScriptableObject {
	/// <summary>
	/// These serialized fields are only defaults, returned when no PlayerPrefs key exists for this
	/// slot.
	/// </summary>
	public int _appId;
	public string _path;
    public string _link;
    public int _timestamp;
    public int _position;
	
	/// <summary>
	/// A resource name under Ads/Banners/Images rather than a disk path, e.g. "2".
	/// </summary>
	public string _filePath;

	public MGJalnovioBanner(int appID, string path, string link, int timestamp, int position){
		// _position first, since setters key PlayerPrefs by it.
		_position = position;
		AppId = appID;
        Debug.Log(AppId + " "+position);
		Path = path;
		Link = link;
		Timestamp = timestamp;
		// Image file named by slot, e.g. position 2 loads Banners/Images/2.
		FilePath = position.ToString();
	}
	
	public static MGJalnovioBanner[] GetBanners(){
        return Array.ConvertAll(Resources.LoadAll("Ads/Banners/Data/", typeof(MGJalnovioBanner)), o => (MGJalnovioBanner)o );
	}

    public static MGJalnovioBanner GetBanner(int position)
    {
        // Returns null when no asset is named after the slot.
        return (MGJalnovioBanner)Resources.Load("Ads/Banners/Data/"+position, typeof(MGJalnovioBanner));
    }
	
	/// <summary>
	/// Same swap-or-replace rule as the interstitial version: a match by app id and timestamp swaps
	/// values and returns false.
	/// </summary>
	public static bool IsDownloadNeeded(int appId, string path, string link, int timestamp, MGJalnovioBanner bannerUpdate){
		MGJalnovioBanner[] banners = GetBanners();
		
		foreach(MGJalnovioBanner banner in banners){
			// Values are read through the properties, so they come from prefs and reflect earlier
			// swaps; the first matching asset wins.
			if(banner.AppId == appId && banner.Timestamp == timestamp){
				
                // Example: slot 1 holds app 7, timestamp 100, file "1", and the asset at slot 3
                // holds app 5, timestamp 200, file "3". A call for app 5, timestamp 200 on slot 1
                // gives slot 1 app 5, file "3", and slot 3 app 7, file "1".
                int tmpAppId = bannerUpdate.AppId;
                string tmpPath = bannerUpdate.Path;
                string tmpLink = bannerUpdate.Link;
                int tmpTimestamp = bannerUpdate.Timestamp;
                string tmpFilePath = bannerUpdate.FilePath;
				
                bannerUpdate.AppId = banner.AppId;
                bannerUpdate.Path = banner.Path;
                bannerUpdate.Link = banner.Link;
                bannerUpdate.Timestamp = banner.Timestamp;
                bannerUpdate.FilePath = banner.FilePath;
				
                banner.AppId = tmpAppId;
                banner.Path = tmpPath;
                banner.Link = tmpLink;
                banner.Timestamp = tmpTimestamp;
                banner.FilePath = tmpFilePath;
				
				return false;				
			}
		}
		
        // File path is kept for the new values.
        bannerUpdate.AppId = appId;
        bannerUpdate.Path = path;
        bannerUpdate.Link = link;
        bannerUpdate.Timestamp = timestamp;
		
		return true;
	}
	
	/// <summary>
	/// Timestamp and position do not affect the result.
	/// </summary>
	public bool IsUptoDate(int appID, string path, string link, int timestamp, int position){
		
		// Example: same app and link but a different path returns false.
		bool isOutOfDate = false;
		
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
		
		// Returns null when no texture with this name exists.
		return (Texture2D)Resources.Load("Ads/Banners/Images/" + FilePath, typeof(Texture2D));
	}
	
	public Sprite GetImage()
	{
		Texture2D bannerTexture = GetImageTexture();
		
		// Throws if no texture exists for FilePath.
		return Sprite.Create(bannerTexture, new Rect(0, 0, bannerTexture.width, bannerTexture.height), new Vector2(0.5f, 0.5f));
	}
	
	/// <summary>
	/// PlayerPrefs override the serialized value; first read stores it.
	/// </summary>
	public int AppId {
		get { 
			if (PlayerPrefs.HasKey ("Banner_Id"+_position)) {
				return PlayerPrefs.GetInt ("Banner_Id"+_position);
			} else {
				// After this write, the prefs value is returned on every later read, so later
				// edits to _appId on the asset no longer show for this slot.
				PlayerPrefs.SetInt ("Banner_Id"+_position, _appId);
				return _appId;
			}
		}
		set { 
			// Writes both prefs and field, keyed e.g. "Banner_Id2" for slot 2.
			PlayerPrefs.SetInt("Banner_Id"+_position, value);
			_appId = value;
		}
	}
	
	public string Path {
		get { 
			if (PlayerPrefs.HasKey ("Banner_Path"+_position)) {
				return PlayerPrefs.GetString ("Banner_Path"+_position);
			} else {
				// This read does not write the default to prefs.
				PlayerPrefs.GetString ("Banner_Path"+_position, _path);
				return _path;
			}
		}
		set { 
			PlayerPrefs.SetString("Banner_Path"+_position, value);
			_path = value;
		}
	}
	public string Link {
		get { 
			if (PlayerPrefs.HasKey ("Banner_Link"+_position)) {
				return PlayerPrefs.GetString ("Banner_Link"+_position);
			} else {
				PlayerPrefs.GetString ("Banner_Link"+_position, _link);
				return _link;
			}
		}
		set { 
			PlayerPrefs.SetString("Banner_Link"+_position, value);
			_link = value;
		}
	}
	public int Timestamp {
		get { 
			if (PlayerPrefs.HasKey ("Banner_Time"+_position)) {
				return PlayerPrefs.GetInt ("Banner_Time"+_position);
			} else {
				PlayerPrefs.SetInt ("Banner_Time"+_position, _timestamp);
				return _timestamp;
			}
		}
		set { 
			PlayerPrefs.SetInt("Banner_Time"+_position, value);
			_timestamp = value;
		}
	}
	
	public string FilePath {
		get { 
			// After a swap in IsDownloadNeeded, this value can name another slot's image.
			if (PlayerPrefs.HasKey ("Banner_File"+_position)) {
				return PlayerPrefs.GetString ("Banner_File"+_position);
			} else {
				PlayerPrefs.GetString ("Banner_File"+_position, _filePath);
				return _filePath;
			}
		}
		set { 
			PlayerPrefs.SetString("Banner_File"+_position, value);
			_filePath = value;
		}
	}
}
