using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent billing object: unlocks owned items at start and buys items for the buttons, which
/// get purchaseSuccessful when a purchase goes through.
/// </summary>
public class MGPaymentSystem : MonoBehaviour {

	public Store store;

	private Inapp currentItem;
	private GameObject currentCaller;

	static MGPaymentSystem _instance = null;

	/// <summary>
	/// The component on the object "PaymentSystem", created and kept across scene loads when there
	/// is none.
	/// </summary>
	public static MGPaymentSystem getInstance(){
		if (_instance == null){
			GameObject go = GameObject.Find("PaymentSystem");
			if (go == null){
				go = new GameObject("PaymentSystem");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<MGPaymentSystem>();
			} else {
				_instance = go.GetComponent<MGPaymentSystem>();
			}
		}
		return _instance;
	}

	void OnEnable(){
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	void OnDisable(){
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	public void init(){
		GoogleIAB.init(store.google_key);
		GoogleIAB.queryInventory(store.getKeys());
	}

	public void buyItem(Inapp item, GameObject caller){
		currentItem = item;
		currentCaller = caller;
		GoogleIAB.purchaseProduct(item.inappKey);
	}

	void queryInventorySucceededEvent(List<GooglePurchase> purchases){
		foreach (GooglePurchase purchase in purchases){
			Inapp item = store.getInapp(purchase.productId);
			if (item != null){
				item.unlocked = true;
			}
		}
	}

	void purchaseSucceededEvent(GooglePurchase purchase){
		currentItem.unlocked = true;
		MGAnalytics.purchaseSuccessful(purchase);
		if (currentCaller != null){
			currentCaller.SendMessage("purchaseSuccessful");
		}
	}

	void purchaseFailedEvent(string error, int response){
		Debug.Log("Purchase failed: " + error);
	}
}
