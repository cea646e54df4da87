/*
 * Connects Upsight's static events to the ad manager. Init subscribes nine handlers and Clear
 * removes them, so the two calls are meant to be paired. A second Init without Clear would add
 * every handler again. Every handler logs its event. The display, request-failure and dismiss
 * handlers also report to MGAdsManager, using the MGUpsightManager singleton as the network. The
 * preload handlers set that singleton's cache flag, which is shared by all placements.
 */
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;

public class MGUpsightListener : MonoBehaviour {

	public MGUpsightListener(){

	}

	public void Init(){
		// These are static events, so the subscriptions stay in place until Clear runs, even if
		// this component goes away.
		UpsightManager.openRequestSucceededEvent += openRequestSucceededEvent;
		UpsightManager.openRequestFailedEvent += openRequestFailedEvent;
		UpsightManager.contentWillDisplayEvent += contentWillDisplayEvent;
		UpsightManager.contentDidDisplayEvent += contentDidDisplayEvent;
		UpsightManager.contentRequestLoadedEvent += contentRequestLoadedEvent;
		UpsightManager.contentRequestFailedEvent += contentRequestFailedEvent;
		UpsightManager.contentPreloadSucceededEvent += contentPreloadSucceededEvent;
		UpsightManager.contentPreloadFailedEvent += contentPreloadFailedEvent;
		UpsightManager.contentDismissedEvent += contentDismissedEvent;
	}

	public void Clear(){
		// Each removal must use the same method group as in Init to detach that handler.
		UpsightManager.openRequestSucceededEvent -= openRequestSucceededEvent;
		UpsightManager.openRequestFailedEvent -= openRequestFailedEvent;
		UpsightManager.contentWillDisplayEvent -= contentWillDisplayEvent;
		UpsightManager.contentDidDisplayEvent -= contentDidDisplayEvent;
		UpsightManager.contentRequestLoadedEvent -= contentRequestLoadedEvent;
		UpsightManager.contentRequestFailedEvent -= contentRequestFailedEvent;
		UpsightManager.contentPreloadSucceededEvent -= contentPreloadSucceededEvent;
		UpsightManager.contentPreloadFailedEvent -= contentPreloadFailedEvent;
		UpsightManager.contentDismissedEvent -= contentDismissedEvent;
	}

	void openRequestSucceededEvent(Dictionary<string,object> dict)
	{
		Debug.Log("openRequestSucceededEvent: " + Json.Serialize(dict));
	}
	
	
	void openRequestFailedEvent(string error)
	{
		Debug.Log("openRequestFailedEvent: " + error);
	}
	
	
	void contentWillDisplayEvent(string placementID)
	{
		Debug.Log("contentWillDisplayEvent: " + placementID);
	}
	
	
	void contentDidDisplayEvent(string placement)
	{
		Debug.Log("contentDidDisplay: " + placement);
		// Reports the display to the ad manager with the Upsight network singleton as the source.
		MGAdsManager.getInstance().AdDisplayed(placement, MGUpsightManager.getInstance());
	}
	
	
	void contentRequestLoadedEvent(string placement)
	{
		Debug.Log("contentRequestLoadedEvent: " + placement);
	}
	
	
	void contentRequestFailedEvent(string placement, string error)
	{
		Debug.Log(string.Format("contentRequestFailedEvent. placement: {0}, error: {1}", placement, error));
		// A failed request is passed on as an ad error for this placement.
		MGAdsManager.getInstance().AdError(placement, MGUpsightManager.getInstance());
	}


	void contentPreloadSucceededEvent(string placement)
	{
		Debug.Log("contentPreloadSucceededEvent: " + placement);
		// Sets the single shared flag whatever the placement is, so isCached then reports true for
		// every placement.
		MGUpsightManager.getInstance()._isCached = true;
	}
	
	
	void contentPreloadFailedEvent(string placement, string error)
	{
		Debug.Log(string.Format("contentPreloadFailedEvent. placement: {0}, error: {1}", placement, error));
		// A failed preload clears that same shared flag.
		MGUpsightManager.getInstance()._isCached = false;
	}
	
	
	void contentDismissedEvent(string placement, string dismissType)
	{
		// The ad manager is told about the close before the dismiss is logged.
		MGAdsManager.getInstance().AdClosed(placement, MGUpsightManager.getInstance());
		Debug.Log(string.Format("contentDismissedEvent. placement: {0}, dismissType: {1}", placement, dismissType));
	}

}
