/*
 * Purchasing never becomes ready: IsInitialized always returns false, so BuyProductID only logs
 * the not-initialised message, and kProductId is not read here.
 */
using UnityEngine;

public class PurchaseHandler : MonoBehaviour
{
	public static string kProductId = "com.torvono.flurrysdk.testpurchase";

	private void Awake()
	{
	}

	public void InitializePurchasing()
	{
		IsInitialized();
	}

	private static bool IsInitialized()
	{
		return false;
	}

	public static void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}
}
