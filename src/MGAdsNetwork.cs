using UnityEngine;

// abstract script that implements methods that are overridden in the ad network scripts
public abstract class MGAdsNetwork
{
				/// <summary>
				/// Name must match the network asset's name; MGAdsManager looks networks up by it.
				/// </summary>
				public abstract string GetName ();

				public abstract void ShowAd (MGAdsPlacementObject placement);

				public abstract void CacheAd (MGAdsPlacementObject placement);

				public abstract bool isCached (MGAdsPlacementObject placement);
}
