// Stand-in for the in-app billing service. It answers unpaid: nothing is bought and a restore
// finds nothing, unless a test marks a product paid. After a purchase or a restore it opens the
// game's store message panel, as the store's answer.
using System.Collections.Generic;
using UnityEngine;

public class StoreManager
{
	public bool hasPurchaseToRestore;
	readonly HashSet<string> paidProducts = new HashSet<string>();

	/// <summary>
	/// For tests only: the store answers that this product is paid.
	/// </summary>
	public void MarkPaid(string productId)
	{
		paidProducts.Add(productId);
	}

	public bool BuyProduct(string productId)
	{
		bool paid = paidProducts.Contains(productId);
		Debug.Log("Store: " + productId + (paid ? " paid" : " not paid (billing stand-in)"));
		Object.Instantiate(Resources.Load("uGUIMenus/InAppMessage"));
		return paid;
	}

	public void RestoreCompletedTransactions()
	{
		hasPurchaseToRestore = paidProducts.Count > 0;
		Debug.Log("Store: " + (hasPurchaseToRestore ? "purchases restored" : "nothing to restore"));
		Object.Instantiate(Resources.Load("uGUIMenus/InAppMessage"));
	}
}
