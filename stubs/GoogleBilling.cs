// Stand-in for the Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase): no
// store. It answers unpaid: the inventory owns nothing and every purchase fails on a later frame.
// Only a test's own call can make one purchase succeed (ApproveNextPurchaseForTest) or the next
// inventory answer report owned items (OwnNextInventoryForTest).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public string orderId;
	public string purchaseToken;
	public override string ToString() { return productId + " " + orderId; }
}

public static class GoogleIABManager
{
	public static event Action<List<GooglePurchase>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;

	internal static void Inventory(List<GooglePurchase> owned) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(owned); }
	internal static void Succeeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void Failed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
}

public static class GoogleIAB
{
	static bool approveNext;
	static string[] ownedNext = new string[0];

	/// <summary>For tests only: the next purchase succeeds.</summary>
	public static void ApproveNextPurchaseForTest() { approveNext = true; }

	/// <summary>For tests only: the next inventory answer reports these items as owned.</summary>
	public static void OwnNextInventoryForTest(params string[] skus) { ownedNext = skus; }

	static GooglePurchase TestPurchase(string sku) { return new GooglePurchase { productId = sku, orderId = "test-" + sku, purchaseToken = "test" }; }

	public static void init(string publicKey) { Debug.Log("Billing: init"); }
	public static void queryInventory(string[] skus) {
		Debug.Log("Billing: query inventory " + string.Join(",", skus));
		string[] owned = ownedNext;
		ownedNext = new string[0];
		Host.Later(() => GoogleIABManager.Inventory(new List<GooglePurchase>(Array.ConvertAll(owned, TestPurchase))));
	}
	public static void purchaseProduct(string sku) {
		Debug.Log("Billing: purchase " + sku);
		bool approved = approveNext;
		approveNext = false;
		Host.Later(() => {
			if (approved) GoogleIABManager.Succeeded(TestPurchase(sku));
			else GoogleIABManager.Failed("User is not paying: no store here", 1);
		});
	}
}
