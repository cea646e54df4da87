// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad server, no fill. A load
// request is logged and answered on a later frame by AdFailedToLoad; nothing is ever loaded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdRequest
	{
		public List<string> TestDevices = new List<string>();
		public class Builder
		{
			readonly AdRequest request = new AdRequest();
			public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
			public AdRequest Build() { return request; }
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) {
			Debug.Log("AdMob: load " + adUnitId);
			Host.Later(() => { if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" }); });
		}
		public bool IsLoaded() { return false; }
		public void Show() { Debug.Log("AdMob: show " + adUnitId + ": not loaded"); }
		public void Destroy() { Debug.Log("AdMob: destroy " + adUnitId); }
	}
}
